/*
 * Small helpers: OpenFile passes the name to Process.Start, and DisposeAndNull disposes an object
 * and sets the caller's variable to null through ref, so a second call does nothing.
 */
using System;
using System.Diagnostics;

namespace AlmeVo.Utils
{
    public static class ProgramUtils
    {
        public static Process OpenFile(string fileName)
        {
            return Process.Start(fileName);
        }

        public static void DisposeAndNull<T>(ref T obj) where T : class, IDisposable
        {
            if (obj != null)
            {
                obj.Dispose();
                obj = null;
            }
        }
    }
}
