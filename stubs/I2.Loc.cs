// Stand-in for I2 Localization, an Asset Store package that no registry serves.
// No language source ships with this project, so a term is its own text.
namespace I2.Loc;

public static class ScriptLocalization {
    public static string Get(string Term) => Term;
}
