// GDWeave stand-in (see README).
using GDWeave.Godot;

namespace GDWeave.Modding;

public interface IScriptMod {
    bool ShouldRun(string path);
    IEnumerable<Token> Modify(string path, IEnumerable<Token> tokens);
}

public class MultiTokenWaiter(Func<Token, bool>[] checks) {
    private int matched;

    public bool Check(Token token) {
        matched = checks[matched](token) ? matched + 1 : checks[0](token) ? 1 : 0;
        if (matched < checks.Length) return false;
        matched = 0;
        return true;
    }
}
