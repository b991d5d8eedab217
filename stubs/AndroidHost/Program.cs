// Stand-in for Android starting the app: the console side of the host (stdin commands, stdout screens).
using System;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            using (var host = Host.Start())
            {
                Console.WriteLine(host.TakeScreen());
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line == "")
                        continue;
                    if (line == "quit")
                        break;
                    Console.WriteLine("> " + line);
                    Console.WriteLine(host.Send(line));
                }
            }
            return 0;
        }
    }
}
