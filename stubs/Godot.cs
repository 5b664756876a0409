// GDWeave stand-in (see README).
using GDWeave.Godot.Variants;

namespace GDWeave.Godot;

/// <summary>
/// This enum holds only a few token types, unlike GDWeave's full list mirroring Godot's tokenizer,
/// so ordinals differ too.
/// </summary>
public enum TokenType { Identifier, Constant, CfElse, Colon, Newline, ParenthesisOpen, ParenthesisClose, Period, BracketOpen, BracketClose, Comma }

public record Token(TokenType Type, uint? AssociatedData = null) {
    public override string ToString() => AssociatedData is null ? $"{Type}" : $"{Type}:{AssociatedData}";

    public static Token Parse(string word) {
        var parts = word.Split(':');
        if (word[0] == '"') return new ConstantToken(new StringVariant(word.Trim('"')));
        if (long.TryParse(word, out var i)) return new ConstantToken(new IntVariant(i));
        if (Enum.TryParse(parts[0], out TokenType type)) return new Token(type, parts.Length > 1 ? uint.Parse(parts[1]) : null);
        return new IdentifierToken(word);
    }
}

public record IdentifierToken(string Name) : Token(TokenType.Identifier) {
    public override string ToString() => Name;
}

public record ConstantToken(object Value) : Token(TokenType.Constant) {
    public override string ToString() => Value is StringVariant s ? $"\"{s.Value}\"" : $"{((IntVariant)Value).Value}";
}
