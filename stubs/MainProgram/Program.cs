// Stand-in for the main program that the updater starts again after an update.
using System;

namespace MainProgram
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Main program started");
        }
    }
}
