/*
 * Static numeric and text helpers with no shared state. GetTick chooses axis limits and a tick
 * step, using RoundToLong to snap to whole multiples of the step. strQueryFormat scans a set of
 * values through strFormat(double) to choose one format string, and the other strFormat overload
 * and strFormatForLog then render single values with tidied exponents. The remaining helpers
 * reverse big-endian byte runs into numbers, split a backslash path into directory, name and
 * extension, and test whether text is a number, with IsNumeric calling IsAlpha.
 */
using System;

    
namespace CalteBex
{
    /// Summary description for Utilities.
    internal class Utilities
    {
        /// Truncate a double to its integral part
        ///  Double value
        public static double  RoundToLong(double val)
        {
            string str = "";
            string strRes = "";

            // "f" rounds to two decimals before the cut, so 3.79 gives "3.79" and then 3, -2.7
            // gives -2, and 2.999 gives "3.00" and then 3; whole parts are kept toward zero.
            str = val.ToString("f");

            int index = str.IndexOf('.');
            double delimit;

            if( index != -1 )
            {
                strRes = str.Substring(0, index);
                delimit = Convert.ToDouble(strRes);
            }else{
                // Reached when the text has no '.', and falls back to a plain cast that truncates
                // toward zero.
                delimit = (long)val;
            }
            return delimit;
        }


        /// Get the tick size of an axis range.
        ///  minimum trace value
        ///  maximum trace value
        ///  tick number
        /// Calculated minimum trace value
        /// Calculated maximum trace value
        /// tick size
        public static double GetTick(ref double amin, ref double amax, int ntick)
        {
            // Widens the range [amin, amax] in place to whole multiples of a step and returns that
            // step. For example, 0 to 97 with ntick 5 gives a step of 10 and the range 0 to 100
            // (nine intervals).
            double delta;
            double scale = 1.0;
            int count = 0;
            double delimit;
            double minimum;
            double ratio;
            string minStr;
            string maxStr;
            long minIndex;
            long maxIndex;
            bool scientific = false;
            
            // Only used to spot values that "g10" writes in exponent form, such as 1e-05. That
            // case switches on scaling, so the arithmetic below works on mantissas between 1 and
            // 10.
            minStr = amin.ToString("g10");
            maxStr = amax.ToString("g10");
            minIndex = minStr.IndexOf('e');
            maxIndex = maxStr.IndexOf('e');

            if ((minIndex != -1) || (maxIndex != -1))
            { 
                scientific = true;

                // Scales by powers of ten until the larger magnitude lies in [1, 10). For example,
                // 0.00005 needs a scale of 1e5 and becomes 5; amin and amax are both multiplied by
                // the same scale.
                ratio = (Math.Abs(amin) > Math.Abs(amax)) ? Math.Abs(amin) : Math.Abs(amax);
                minIndex = 0;

                if (ratio < 1.0)
                {
                while (ratio < 1.0)
                {
                    scale *= 10.0;
                    ratio *= 10.0;
                    minIndex--;
                }		
                }
                else
                {
                while(ratio >= 10.0)
                {
                    scale /= 10.0;
                    ratio /= 10.0;
                    minIndex++;
                }
                }

                amin = amin * scale;
                amax = amax * scale;
            }

            // A reversed range restores the unscaled inputs and returns 0 as the step.
            delta = amax - amin;
            if (delta < 0.0)
            {
                amin = amin / scale;
                amax = amax / scale;
                return 0.0;
            }
            
            // A flat range becomes a one-unit span ending at ceil(amax). For example, 3.2 becomes
            // 3 to 4 with step 1, and 3.0 becomes 2 to 3; all three values are divided by scale.
            if( delta == 0.0)
            {
                amin = (Math.Ceiling(amax) - 1) / scale;
                amax = amin + 1 / scale;
                return 1 / scale;
            }

            //! calculate log difference
            double difference;
            // The step starts as the power of ten at or above a tenth of the span, so a span of 97
            // gives 10 and a span of 150 gives 100.
            difference = Math.Pow(10, Math.Ceiling(Math.Log10(delta / 10.0)));

            // When this step would give more than twice ntick intervals, it grows fivefold to keep
            // labels sparse.
            if( (delta/difference) > (2*ntick) )
            {
                difference *= 5;
            }

            // Top limit: amax/step truncated by RoundToLong, times the step, then raised one step
            // if it fell below amax. For 97 with step 10 this gives 90 and then 100.
            delimit = Utilities.RoundToLong(amax/ difference)*difference;

            if( delimit < amax )
            {
                delimit = delimit + difference;
            }

            minimum = delimit;

            // Starts the count at -1 when the top overshoots amax, so the loop below counts only
            // whole intervals inside the data.
            if( delimit > amax )
            {
                count--;
            }
    
            do
            {
                count++;
                minimum = minimum - difference;
                // Repeated subtraction leaves float residue near zero, such as 1e-16; snapping it
                // to 0 keeps the loop test and the zero label exact.
                if( Math.Abs(minimum) < 1.0e-010  )
                {
                    minimum = 0;
                }
            } while( minimum > amin );

            if( Math.Abs(minimum) < 1.0e-010  )
            {
                minimum = 0;
            }


            //! Add dividing line if division is not enough

            if( count < ntick )
            {
                // Too few intervals halves the step once and pulls each end in by a half step
                // where that still covers the data. For 0 to 150: step 100 gives 0 to 200 with
                // count 1, so the step becomes 50, the top becomes 150 and the count becomes 2.
                difference /= 2;
                if( minimum + difference <= amin )	
                {
                    minimum += difference;
                }
                if( delimit - difference >= amax )
                {
                    delimit -= difference;
                }
                count *= 2;
            }

            amin = minimum;
            amax = delimit;
            
            //! Chage back to calculate original size.
            if (scientific)
            {
                // Undoes the earlier scaling so the limits and the step return in the caller's
                // units.
                amin = amin = amin / scale;
                amax = amax = amax / scale;
                difference = difference / scale; 
            }

            return difference;

        }
        

        /// <summary>
        /// Picks one format string for a whole set of values. before receives the widest text
        /// before the 'e' or the '.', and bSignForE turns true when any value is nonzero with a
        /// magnitude below 1.
        /// </summary>
        public static void strQueryFormat(double[] pVal, ref String strF, ref int before, ref bool bSignForE)
        {
            String strTmp;
            String strTmp1;
            bool bExp = false;
            bool bDecimal = false;
            bool bExpNeg = false;
            int i;
            int nDigits = 0;
            int nLength;
            int index;
            int dotIndex;
            int delimiter;
            int iSize = pVal.GetLength(0);

            bSignForE = false;
            before = 0;
            delimiter= 0;

            // First pass over strFormat text: finds the longest mantissa fraction among values
            // written with an exponent, and notes whether any such value is negative and whether
            // any value has a decimal point.
            for (i = 0; i < iSize; i++)
            {
                strTmp = Utilities.strFormat(pVal[i]);
                nLength = strTmp.Length;
                index = strTmp.IndexOf('e');
                if (index != -1)
                {
                    bExp = true;
                    if (index > before)
                    {
                        before = index;
                    }
                    if (pVal[i] < 0)
                    {
                        bExpNeg = true;
                    }
                }
                
                dotIndex = strTmp.IndexOf('.');
                if (dotIndex != -1)
                {
                    // Digits between '.' and 'e'. For "1.5e-7" this is 3-1-1 = 1; with no 'e',
                    // index is -1, so the result is negative and never wins.
                    if (delimiter < index - dotIndex - 1)
                        delimiter = index - dotIndex - 1;
                    bDecimal = true;
                }

                if (pVal[i] != 0 && Math.Abs(pVal[i]) < 1.0)
                {
                    bSignForE = true;
                }
            }

            // For {1.5e-7, 2e-8} this yields "e1". A leading space is added when any exponent-form
            // value is negative, and ".0" is appended when no value had a decimal point.
            if (bExp)
            {
                if (bExpNeg)
                {
                    if (bDecimal)
                    {
                        strF = " e" + delimiter.ToString();
                    }
                    else
                    {
                        strF = " e" + delimiter.ToString() + ".0";
                    }
                }
                else
                {
                    if (bDecimal)
                    {
                        strF = "e" + delimiter.ToString();
                    }
                    else
                    {
                        strF = "e" + delimiter.ToString() + ".0";
                    }
                }
                return;
            }

            bDecimal = false;

            // Only reached without exponents: before becomes the widest integer part and nDigits
            // the longest fraction. For {1.25, 10.5}, before is 2, nDigits is 2 and the format is
            // "f2".
            for (i = 0; i < iSize; i++)
            {
                strTmp = Utilities.strFormat(pVal[i]);
                nLength = strTmp.Length;
                delimiter = strTmp.IndexOf('.');
                if (delimiter != -1)
                {
                    bDecimal = true;
                    if (delimiter > before)
                    {
                        before = delimiter;
                    }
                    if ( nDigits < (nLength - delimiter - 1))
                    {
                        nDigits = nLength - delimiter - 1;
                    }
                }
            }

            if (bDecimal)
            {
                strTmp = (before + nDigits + 1).ToString();
                strTmp1 = nDigits.ToString();
                strF = "f" + strTmp1;
            }
            else
            {
                strF = "F0";
            }
        }


        /// <summary>
        /// Shortest "g" text with exponent padding removed. For example, "1.5e-07" becomes "1.5e-7"
        /// and "1.2e+15" becomes "1.2e15".
        /// </summary>
        public static string strFormat(double val)
        {
            string str = val.ToString("g");
            int index = str.IndexOf('e');
            int i;
            if (index != -1)
            {
                string strTmp = str.Substring(0, index+1);
                string strTmp1 = str.Substring(index + 1, str.Length - index - 1);
                i = 0;
                char[] ch = strTmp1.ToCharArray();
                // Skips the sign and leading zeros of the exponent; the minus sign, if any, is
                // restored from ch[0] below.
                while (ch[i] == '+' || ch[i] == '-' || ch[i] == '0')
                {
                    i++;
                }
                strTmp1 = strTmp1.Substring(i, strTmp1.Length - i);
                if (ch[0] == '-')
                {
                    str = strTmp + '-' + strTmp1;
                }
                else
                {
                    str = strTmp + strTmp1;
                }
            }
            return str;
        }

        /// <summary>
        /// Formats with the caller's format and, only for an uppercase 'E', parses the exponent to
        /// drop its padding. For example, "1.50E-005" becomes "1.50E-5", and a nonnegative exponent
        /// gets a leading space when bSignForE is true.
        /// </summary>
        public static string strFormat(ref string strFormat, double val, bool bSignForE)
        {
            string strTmp;
            string strTmp1;
            long length;
            string str = val.ToString(strFormat);
            int index;

            index = str.IndexOf('E');

            if( index != -1 )
            {
                strTmp = str.Substring( 0, index+1);
                strTmp1 = str.Substring( index+1, str.Length - index - 1);
                length = Convert.ToInt64(strTmp1, 10);
                if (bSignForE)
                {
                    strTmp1 = " " + length.ToString();
                }
                else
                {
                    strTmp1 = length.ToString();
                }
                str = strTmp + strTmp1;
            }
            return str;
        }


        /// <summary>
        /// Reverses four bytes at index in place and then reads them in machine order. On a
        /// little-endian machine, 00 00 01 00 reads as 256. The caller's array stays reversed, so a
        /// second call on the same bytes swaps them back.
        /// </summary>
        public static int Byte2Int32Swap(byte[] pByte, int index)
        {
            byte temp;

            for (int i = 0; i < 2; i++)
            { 
                temp = pByte[i + index];
                pByte[i + index] = pByte[3-i + index];
                pByte[3-i + index] = temp;
            }

            int val = BitConverter.ToInt32(pByte,index);

            return val;
        }

        /// <summary>
        /// The same in-place reversal over eight bytes, read as a double.
        /// </summary>
        public static double Byte2DoubleSwap(byte[] pByte, int index)
        {
            byte temp;

            for (int i = 0; i < 4; i++)
            { 
                temp = pByte[i + index];
                pByte[i + index] = pByte[7-i + index];
                pByte[7-i + index] = temp;
            }
            
          
            double val = BitConverter.ToDouble(pByte,index);

            return val;
        }


        /// <summary>
        /// Only backslash separates directories. The extension is whatever follows the last '.',
        /// and only when that dot comes after the last backslash. For example, "C:\data\well.las"
        /// gives "C:\data\", "well" and "las", while "C:\a.b\file" gives no extension.
        /// </summary>
        public static void ParsePath(string strPath, out string strDir, out string strName, out string strExt)
        {
            string strExtDelim = ".";
            string strDirDelim = "\\";
            char[] chrExt = strExtDelim.ToCharArray();
            char[] chrDir = strDirDelim.ToCharArray();

            int extIndex = strPath.LastIndexOfAny(chrExt);
            int dirIndex = strPath.LastIndexOfAny(chrDir);
            int length = strPath.Length;

            if (dirIndex != -1)
            {
                //! Get the directory.
                strDir = strPath.Substring(0, dirIndex + 1);
                
                if (extIndex > dirIndex)
                {
                    strName = strPath.Substring(dirIndex + 1, extIndex - dirIndex - 1);
                    strExt = strPath.Substring(extIndex + 1, length - extIndex - 1);
                }
                else
                {
                    strName = strPath.Substring(dirIndex + 1, length - dirIndex - 1);
                    strExt = "";
                }
            }
            else
            {
                strDir = "";
                // Without a directory part, "a.b.c" splits into name "a.b" and extension "c".
                if (extIndex != -1)
                {
                    strName = strPath.Substring(0, extIndex);
                    strExt = strPath.Substring(extIndex + 1, length - extIndex - 1);
                }
                else
                {
                    strName = strPath;
                    strExt = "";
                }
            }
        }

        /// <summary>
        /// Lowercase 'e' exponents lose their padding as in the overload above. Otherwise, trailing
        /// zeros and then a trailing dot are cut, so "2.500" becomes "2.5" and "3.000" becomes "3".
        /// </summary>
        public static string strFormatForLog(string strFormat, double val, bool bSignForE)
        {
            string str = "";

            str = val.ToString(strFormat);
            int index = str.IndexOf('e');
            int i;
            string strTmp;
            string strTmp1;
            int length;

            if (index != -1)
            {
                strTmp = str.Substring(0, index + 1);
                strTmp1 = str.Substring(index + 1, str.Length - index - 1);
                length = Convert.ToInt32(strTmp1, 10);
                if (bSignForE)
                {
                    strTmp1 = " " + length.ToString();
                }
                else
                {
                    strTmp1 = length.ToString();
                }
                str = strTmp + strTmp1;
            }
            else
            { 
                index = str.IndexOf('.');
                if( index != -1 )
                {
                    i = str.Length;
                    char[] ch = str.ToCharArray();

                    while (ch[i-1] == '0')
                    {
                        i--;
                    }

                    while (ch[i-1] == '.')
                    {
                        i--;
                    }

                    str = str.Substring(0, i);
                }
            }

            return str;
        }

        /// <summary>
        /// Returns true for an empty or all-blank string, because neither loop runs. A null string
        /// throws at Trim.
        /// </summary>
        internal static bool IsNumeric(string str)
        {
            int i = 0;
            bool dpoint = false;
            bool dpoint2 = false;
            bool exponential = false;

            //!:~ Clean up the string.
            //!:~ There should be no space for numeric value checking.
            string tmpStr = str;
            tmpStr = tmpStr.Trim();

            for (i = 0; i < tmpStr.Length; i++)
            { 
                // Only the first 'e' or 'E' is skipped as the exponent marker; any later letter,
                // including a second 'e', fails the IsAlpha test.
                if (!exponential)
                {
                    if (tmpStr[i] == 'e' || tmpStr[i] == 'E')
                    {
                        exponential = true;
                        continue;
                    }
                }

                //! First check if there's char.
                if (Utilities.IsAlpha(tmpStr[i].ToString()))
                {
                    return false;
                }

                //! Check if a sign is at the wrong place
                if (!exponential)
                {
                    // Before the exponent, a sign is allowed only as the first character.
                    if (tmpStr[i] == '-' && i > 0)
                    { 
                        return false;
                    }

                    if (tmpStr[i] == '+' && i > 0)
                    {
                        return false;
                    }
                }


                //! Check if there's more than one floating point.
                if (tmpStr[i] == '.')
                {
                    // A second dot is allowed only after the exponent marker, and a third is
                    // rejected; for exponent forms, double.TryParse gives the final answer.
                    if (dpoint)
                    {
                        if (!exponential)
                        { 
                        return false;
                        }

                        if (dpoint2)
                        {
                            return false;
                        }

                        dpoint2 = true;
                    }
                    dpoint = true;
                }
            }

            //! We found the string is exponential, we should give it a value.
            if (exponential)
            {
                double value;
                return double.TryParse(tmpStr, out value);
            }

            // Plain numbers pass only as an optional leading sign, digits and at most one dot. For
            // example, "-12.5" passes and "1-2" fails.
            dpoint = false;
            for (i = 0; i < tmpStr.Length; i++)
            {
                if (tmpStr[i] == '.')
                {
                    if (dpoint)
                    {
                        //! find more than one floating point, so it didn't pass the numeric check.
                        return false;
                    }
                    else
                    {
                        dpoint = true;
                    }
                }
                else if (tmpStr[i] == '-' || tmpStr[i] == '+')
                {
                    if (i > 0)
                    {
                        return false;
                    }
                }
                else if (!char.IsDigit(tmpStr[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsAlpha( String strToCheck )
        {
            // True when the text holds no character outside A–Z and a–z, so an empty string or a
            // non-ASCII letter is handled accordingly. A new Regex is built on each call.
            System.Text.RegularExpressions.Regex objAlphaPattern = new System.Text.RegularExpressions.Regex("[^a-zA-Z]");
            return !objAlphaPattern.IsMatch(strToCheck);
        }

    }
}
