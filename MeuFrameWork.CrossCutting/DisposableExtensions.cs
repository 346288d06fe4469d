/*
 * Disposes any object that implements IDisposable and quietly ignores every other value, including
 * null.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public static class DisposableExtensions
    {
        public static void Disposable(this object sender)
        {
            if (sender is IDisposable disposable)
                disposable.Dispose();
        }
    }
}
