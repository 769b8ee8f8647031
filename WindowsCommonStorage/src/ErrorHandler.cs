/*
 * Runs a delegate, synchronous or asynchronous, with or without a result, and normalizes its
 * failures. IOException and ObjectDisposedException are rethrown as they are, and every other
 * exception is wrapped in a new IOException. Callers therefore see only those two exception types.
 */
using System;
using System.Threading.Tasks;
using System.IO;

namespace WindowsCommonStorage
{
    internal static class ErrorHandler
    {
        internal static void Action(Action action)
        {
            try
            {
                action();
            }
            catch (IOException e)
            {
                throw e;
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // An exception such as UnauthorizedAccessException becomes an IOException with the
                // same Message and keeps the original as InnerException.
                throw new IOException(e.Message, e);
            }
        }

        internal static T Func<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch (IOException e)
            {
                throw e;
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }
        }

        internal static async Task AsyncAction(Func<Task> func)
        {
            try
            {
                // The task is awaited inside the try, so a faulted task reaches these catch
                // blocks, as does a synchronous throw from func itself.
                await func().ConfigureAwait(false);
            }
            catch (IOException e)
            {
                throw e;
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }
        }

        internal static async Task<T> AsyncFunc<T>(Func<Task<T>> func)
        {
            try
            {
                return await func().ConfigureAwait(false);
            }
            catch (IOException e)
            {
                throw e;
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }
        }
    }
}
