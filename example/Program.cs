/*
 * Command-line demo that prints the cached culture for the first argument, then, for each argument
 * after the offset, the plural operands, exponent and offset-shifted text the helper computes.
 */
using System;
using System.Globalization;
using Fenmeren.MessageFormat.Helpers;

namespace Fenmeren.MessageFormat.Example
{
    public static class Program
    {
        /// <summary>
        /// Prints the culture resolved for the locale, then the plural operands of each value.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: dotnet run --project example -- <locale> <offset> <value>...");
                return;
            }

            CultureInfo culture = CultureCache.GetCultureInfo(args[0]);
            Console.WriteLine("culture: " + (culture.Name == "" ? "(invariant)" : culture.Name));

            // The offset is read with the invariant culture, so it takes a dot separator whatever
            // the locale.
            double offset = double.Parse(args[1], CultureInfo.InvariantCulture);

            for (int k = 2; k < args.Length; k++)
            {
                PluralOperands po = PluralizerHelper.ComputePluralOperands(args[0], args[k], offset);
                Console.WriteLine(po + "\te: " + po.e + "\twith offset: " + po.ReconstructWithOffset());
            }
        }
    }
}
