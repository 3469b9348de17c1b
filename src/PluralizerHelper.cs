using System;
using System.Globalization;

namespace Fenmeren.MessageFormat.Helpers
{
    public static class PluralizerHelper
    {
        public static PluralOperands ComputePluralOperands(string locale, object value, double offset)
        {
            PluralOperands po = new PluralOperands();

            string valS = Convert.ToString(value);
            po.originalString = valS;

            // Resolve the culture from the locale.
            po.culture = CultureCache.GetCultureInfo(locale);

            string decSep = po.culture.NumberFormat.NumberDecimalSeparator;

            int decSepIndex = -1;

            double parsed;

            // Three cultures are tried in turn: the locale's own, the invariant, then the current.
            // The one that parses becomes po.culture and supplies the separator that fraction
            // digits are counted from. Unparseable text gives n = 0.
            if (double.TryParse(valS, NumberStyles.Float, po.culture, out parsed))
            {
                // Use the locale culture's decimal separator.
                decSepIndex = valS.IndexOf(decSep);
            }
            else if (double.TryParse(valS, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                // The value was non-compliant, so we will try intepreting a decimal separator as dot.
                po.culture = CultureInfo.InvariantCulture;
                decSep = po.culture.NumberFormat.NumberDecimalSeparator;
                decSepIndex = valS.IndexOf(decSep); // should be .
            }
            else if (double.TryParse(valS, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
            {
                // The value was non-compliant, so we will try intepreting the decimal separator as the current culture's decimal separator.
                po.culture = CultureInfo.CurrentCulture;
                decSep = po.culture.NumberFormat.NumberDecimalSeparator;
                decSepIndex = valS.IndexOf(decSep);
            }
            else
            {
                parsed = 0;
            }

            po.n = parsed;

            // Compute exponents.
            int expIndex = valS.IndexOf("e", StringComparison.OrdinalIgnoreCase);

            if (expIndex >= 0)
            {
                // Everything after the first 'e' or 'E' is read as the exponent. If it is not an
                // integer, e stays 0; "1e3" gives e = 3.
                string exp = valS.Substring(expIndex + 1);
                int.TryParse(exp, NumberStyles.Any, po.culture, out po.e);
            }

            // originalNumber keeps the unshifted value, while n and i hold value minus offset;
            // value 3 with offset 1 gives n = 2, i = 2.
            po.originalNumber = po.n;
            po.offset = offset;
            po.n -= offset;
            po.i = (int)po.n;

            // Compute fractions.
            if (decSepIndex >= 0)
            {
                int rStart = decSepIndex + decSep.Length;
                int rEnd = expIndex >= 0 ? expIndex : valS.Length;
                // v counts every character between the separator and any exponent, so "1.50" and
                // "1.50e3" give v = 2.
                po.v = rEnd - rStart;
                
                // Leading zeros are skipped but the last character is always kept, so "1.05" gives
                // f = "5" and "1.00" gives f = "0".
                for (; rStart < rEnd - 1 && valS[rStart] == '0'; ++rStart)
                {
                }

                po.f = valS.Substring(rStart, rEnd - rStart); // all the decimal digits, including insignificant zeros (.0-like)

                // Get the insignificant zeros
                int trailingZeros = 0;

                // Counts trailing zeros of f; "1.50" gives f = "50", t = "5", w = 1.
                for (int i = po.f.Length - 1; i >= 0; i--)
                {
                    if (po.f[i] != '0')
                    {
                        break;
                    }

                    trailingZeros++;
                }

                if (trailingZeros == 0)
                {
                    po.t = po.f;
                    po.w = po.v;
                }
                else
                {
                    // Remove insignificant zeroes.
                    po.t = po.f.Substring(0, po.f.Length - trailingZeros);
                    po.w = po.t.Length == 0 ? 0 : po.v - trailingZeros;
                }
            }
            else
            {
                // No fraction.
                po.v = po.w = 0;
                po.f = "";
                po.t = "";
            }

            // An empty fraction becomes "0", so f and t are never empty on return.
            if (po.f == "")
            {
                po.f = "0";
            }

            if (po.t == "")
            {
                po.t = "0";
            }

            return po;
        }
    }

    public struct PluralOperands
    {
        /// <summary>
        /// the source number (integer and decimals) with offsets taken into account.
        /// </summary>
        public double n;

        /// <summary>
        /// the integer digits of n. i = floor(n)
        /// </summary>
        public int i;

        /// <summary>
        /// the number of visible fraction digits in n, with trailing zeros.
        /// </summary>
        public int v;

        /// <summary>
        /// the number of visible fraction digits in n, without trailing zeros.
        /// </summary>
        public int w;

        /// <summary>
        /// the visible fraction digits in n, with trailing zeros. f = t with w leading zeros
        /// </summary>
        public string f;

        /// <summary>
        /// the visible fraction digits in n, without trailing zeros.
        /// </summary>
        public string t;

        /// <summary>
        /// the compact decimal exponent value: normally the exponent of the scientific notation of the source number. e is often 0 when type is cardinal.
        /// </summary>
        public int e;

        public string originalString;
        public double offset;
        public double originalNumber;
        public CultureInfo culture;

        /// <summary>
        /// With no offset the exact input text is returned. Otherwise the shifted n is formatted
        /// with v fraction digits in the parse culture, so "3.50" with offset 1 gives "2.50".
        /// </summary>
        public string ReconstructWithOffset()
        {
            if (offset == 0)
            {
                return originalString;
            }

            return n.ToString("F" + v, culture);
        }

        public override string ToString()
        {
            return $"n: {originalString}\t\ti: {i}\tv: {v}\tw: {w}\tf: {f}\tt: {t}";
        }
    }
}
