// GDWeave stand-in (see README).
using System.Reflection;
using GDWeave.Godot;
using GDWeave.Modding;
using Serilog;

namespace GDWeave;

public interface IMod : IDisposable {}

public interface IModInterface {
    ILogger Logger { get; }
    T ReadConfig<T>() where T : new();
    void RegisterScriptMod(IScriptMod scriptMod);
}

public class Loader : IModInterface {
    public ILogger Logger { get; } = new LoggerConfiguration().WriteTo.Console().CreateLogger();
    public List<IScriptMod> ScriptMods = [];
    /// <summary>
    /// This returns a new default T and ignores any saved config, unlike GDWeave, which reads the
    /// mod's config file.
    /// </summary>
    public T ReadConfig<T>() where T : new() => new T();
    public void RegisterScriptMod(IScriptMod scriptMod) => ScriptMods.Add(scriptMod);

    public void Load(Assembly assembly) {
        foreach (var type in assembly.GetTypes().Where(typeof(IMod).IsAssignableFrom)) {
            Activator.CreateInstance(type, this);
        }
    }

    public string Run(string path, string text) {
        var tokens = text.Split([' ', '\n'], StringSplitOptions.RemoveEmptyEntries).Select(Token.Parse);
        return string.Join(" ", ScriptMods.Where(m => m.ShouldRun(path)).Aggregate(tokens, (t, m) => m.Modify(path, t)));
    }

    public static void Main(string[] args) {
        var loader = new Loader();
        loader.Load(Assembly.LoadFrom(args[0]));
        Console.WriteLine(loader.Run(args[1], Console.In.ReadToEnd()));
    }
}
