/// <summary>
/// Named by `using SimpleJSON;` in GhostCompressor and GhostDecompressor, which use nothing from
/// it (their JSON is JSONObject).
/// </summary>
namespace SimpleJSON
{
}
