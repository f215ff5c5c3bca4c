public class FirstpassPlaceholder {}
