using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

/// <summary>
/// Runs a test body in a fresh load of the game, the engine stand-in and the libraries, as a new
/// process start would: the game keeps its state in static fields, so each test gets its own copy.
/// The body must be a static method or a lambda that captures nothing.
/// </summary>
public static class Isolated
{
    static readonly string dir = Path.GetDirectoryName(typeof(Isolated).Assembly.Location);

    class GameLoadContext : AssemblyLoadContext
    {
        public GameLoadContext() : base("game", isCollectible: true) { }

        protected override Assembly Load(AssemblyName name)
        {
            // The test framework is shared with the runner; everything built here is loaded anew.
            if (name.Name.StartsWith("xunit") || name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft"))
                return null;
            string path = Path.Combine(dir, name.Name + ".dll");
            return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }

    public static void Run(Action body)
    {
        var context = new GameLoadContext();
        try
        {
            Assembly tests = context.LoadFromAssemblyPath(typeof(Isolated).Assembly.Location);
            MethodBase method = tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
            object target = null;
            if (!method.IsStatic)
            {
                Type type = method.DeclaringType;
                FieldInfo cached = type.GetField("<>9", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                target = cached != null ? cached.GetValue(null) : Activator.CreateInstance(type);
            }
            method.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
        }
    }
}
