/*
 * Parses each argument as an integer, sums them through RtmAsyncHelper.Execute and prints the sum
 * from the callback.
 */
using System;
using System.Linq;
using System.Threading;
using IronCow;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var done = new ManualResetEventSlim();

            RtmAsyncHelper.Execute(
                () => args.Select(int.Parse).Sum(),
                sum => { Console.WriteLine(sum); done.Set(); });

            // Blocks until the callback has printed and signalled.
            done.Wait();
        }
    }
}
