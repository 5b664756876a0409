// GDWeave stand-in (see README).
namespace GDWeave.Godot.Variants;

public record IntVariant(long Value);

public record RealVariant(double Value);

public record StringVariant(string Value);
