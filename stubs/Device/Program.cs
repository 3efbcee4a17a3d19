// Stand-in for the phone's start: switches the phone on, then reads one touch (or answer) a line until the input ends.
using System;

namespace Device
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var phone = new Phone(true);
            phone.Start();
            string line;
            while ((line = Console.In.ReadLine()) != null)
                phone.Type(line);
        }
    }
}
