/*
 * String and list helpers: path splitting on the last '.' or '/', conversion of C-style formats to
 * string.Format, alphanumeric checks, member-name extraction and list appending.
 */
using System.Text.RegularExpressions;

namespace Neuron
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    public class CUtilities
    {
        public CUtilities()
        {
        }

        //returns the string without its trailing path extension
        public static string StringByDeletingPathExtenstion(string inStr)
        {
            // "Maps/level1.bytes" becomes "Maps/level1"; with no '.', the input is returned
            // unchanged.
            int lookUpIdx = inStr.LastIndexOf(".");
            string returnStr = inStr;
            if (lookUpIdx >= 0)
            {
                returnStr = inStr.Substring(0, lookUpIdx);
            }
            return returnStr;
        }

        //gets the file extension
        public static string PathExtension(string inStr)
        {
            int lookUpIdx = inStr.LastIndexOf(".");
            string returnStr = string.Empty;
            if (lookUpIdx >= 0)
            {
                // "a.tar.gz" gives "gz"; with no '.', the result is empty.
                returnStr = inStr.Substring(lookUpIdx + 1, inStr.Length - (lookUpIdx + 1));
            }
            return returnStr;
        }

        //returns a lowercase string
        public static string LowerCase(string inStr)
        {
            string retStr = inStr.ToLower();
            return retStr;
        }

        //returns the last path component
        public static string LastPathComponent(string inStr)
        {
            int lookUpIdx = inStr.LastIndexOf("/");
            string returnStr = inStr;
            // With no '/', the index is -1 and the whole input is returned; a trailing '/' gives
            // an empty string.
            returnStr = inStr.Substring(lookUpIdx + 1, inStr.Length - (lookUpIdx + 1));
            return returnStr;
        }

        static int formatCount { get; set; }

        static public string CStringWithFormat(string fmtStr, params object[] inList)
        {
            // "%%" is collapsed first, so "%%d" is then replaced like any specifier. Each %d, %f
            // or %s becomes the next numbered placeholder, so "Score %d of %5.2f" becomes "Score
            // {0} of {1}", dropping width and precision.
            string processStr = fmtStr.Replace("%%", "%");
            string str = FormatCStyleStrings(processStr);
            return string.Format(str, inList);
        }

        static string FormatCStyleStrings(string input)
        {
            // This is the shared counter, reset here and advanced by FormatReplacement once per
            // match.
            formatCount = 0;
            string pattern = @"%(?<Number>\d+(\.\d+)?)?(?<Type>d|f|s)";
            string result = System.Text.RegularExpressions.Regex.Replace(input, pattern, FormatReplacement);

            return result;
        }

        static string FormatReplacement(Match m)
        {
            return "{" + formatCount++ + "}";
        }

        static public bool IsAlpha(string str)
        {
            // The whole string must be ASCII letters or digits; an empty string matches.
            Regex rg = new Regex(@"^[a-zA-Z0-9]*$");

            return rg.IsMatch(str);
        }

        static public bool IsAlpha(char charVal)
        {
            Regex rg = new Regex(@"^[a-zA-Z0-9]*$");

            return rg.IsMatch(charVal.ToString());
        }

        static public string GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            // The cast throws unless the body is a member access; () => list.Count gives "Count".
            MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
            return expressionBody.Member.Name;
        }

        static public void AddListToList<T>(IList<T> source, IList<T> dest)
        {
            if (dest != null && source != null)
            {
                foreach (var item in source)
                {
                    dest.Add(item);
                }
            }
        }
    }

}
