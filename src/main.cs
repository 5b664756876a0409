/*
 * Patches the compiled player script, which ShouldRun selects, by rewriting its token stream. The
 * constructor registers the mod so that Modify is called with the script's tokens. Modify passes
 * most tokens through unchanged. When it sees an else branch that calls
 * _enter_state(STATES.FISHING_CANCEL), it adds a call to _punched after it.
 */
using System;
using GDWeave;
using GDWeave.Godot;
using GDWeave.Godot.Variants;
using GDWeave.Modding;
using Serilog;

using System.Collections.Generic;
using static GDWeave.Godot.TokenType;

namespace FailPunch;

public class Config
{
    
    public Config() {}
}

public class Mod : IMod, IScriptMod {
    public Config Config;
    public ILogger Logger;
    /// <summary>
    /// Reads the config, keeps the logger and registers this instance as a script mod.
    /// </summary>
    public Mod(IModInterface modInterface) {
        Config = modInterface.ReadConfig<Config>();
        modInterface.Logger.Information("Initializing FailPunch!");
        Logger = modInterface.Logger;
        modInterface.RegisterScriptMod(this);
    }
    
    public void Dispose() {
        
    }

    public bool ShouldRun(string path) => path == "res://Scenes/Entities/Player/player.gdc";
    /// <summary>
    /// Each helper matches a token by its kind and its exact constant value or name. For example,
    /// enumInt(t, 1) is true only for an integer constant equal to 1.
    /// </summary>
    private static bool enumInt(Token t, int i) => t is ConstantToken c && c.Value is IntVariant v && v.Value == i;
    private static bool enumString(Token t, string s) => t is ConstantToken c && c.Value is StringVariant v && v.Value == s;
    private static bool enumDouble(Token t, double num) => t is ConstantToken c && c.Value is RealVariant v && v.Value == num;
    private static bool enumIdent(Token t, string ident) => t is IdentifierToken it && it.Name == ident;

    
    public IEnumerable<Token> Modify(string path, IEnumerable<Token> tokens) {
        // Matches this exact token sequence: else, colon, newline, _enter_state ( STATES .
        // FISHING_CANCEL ), newline.
        var fail = new MultiTokenWaiter([
            t => t.Type is CfElse,
            t => t.Type is Colon,
            t => t.Type is Newline,
            t => enumIdent(t, "_enter_state"),//_enter_state
            t => t.Type is ParenthesisOpen,
            t => enumIdent(t, "STATES"),//STATES
            t => t.Type is Period,
            t => enumIdent(t, "FISHING_CANCEL"),//FISHING_CANCEL
            t => t.Type is ParenthesisClose,
            t => t.Type is Newline
        ]);
        
        foreach (Token token in tokens) {
            // On a match, the current token (the closing newline) is not yielded, and the injected
            // tokens take its place.
            if (fail.Check(token)) {
                Logger.Information(token.ToString());
                
                Logger.Information("Injecting _punched");
                
                // Replaces the matched newline with a newline token that carries the value 2.
                yield return new Token(Newline, 2);
                
                // Emits _punched(animation_data["bobber_position"], 1).
                yield return new IdentifierToken("_punched");
                yield return new Token(ParenthesisOpen); // (
                yield return new IdentifierToken("animation_data"); // animation_data
                yield return new Token(BracketOpen); // [
                yield return new ConstantToken(new StringVariant("bobber_position")); // "bobber_position"
                yield return new Token(BracketClose); // ]
                yield return new Token(Comma); // ,
                yield return new ConstantToken(new IntVariant(1)); // 1
                yield return new Token(ParenthesisClose); // )
                
                // Ends the injected statement so the following tokens start on a fresh line.
                yield return new Token(Newline); 
            }
            else {
                
                yield return token;
            }
        }
    }

}
