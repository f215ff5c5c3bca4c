/// <summary>
/// Named by `using Model;` in several files; the models themselves live in the global namespace.
/// </summary>
namespace Model
{
}
