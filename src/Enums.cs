public class Enums
{
    public enum Controls { Arrow, Steering, Tilt }
    public enum Graphics { Low, Mid, High }
    // In the order of the language indices that Settings saves: 0 English to 5 French.
    public enum Languages { English, Turkish, Spanish, German, Italian, French }
}
