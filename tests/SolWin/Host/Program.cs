/*
 * Loads the assembly at args[0], invokes the public static parameterless method args[2] of type
 * args[1], and returns 0, or writes the invoked method's exception to standard error and returns
 * 1.
 */
using System;
using System.Reflection;

static class Program
{
    static int Main(string[] args)
    {
        try
        {
            Assembly.LoadFrom(args[0]).GetType(args[1]).GetMethod(args[2]).Invoke(null, null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
            return 1;
        }
    }
}
