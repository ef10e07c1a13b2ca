/*
 * Static string helpers: an empty-or-null check used before resource text is processed, and
 * joining an array with ", ".
 */
namespace TranslateManager {
    using System.Text;

    public class StringHelper {
        public StringHelper() {}

        public static bool HasValue(string str) {
            if((str !=null) && str != string.Empty) {
                return true;        
            }
            return false;
        }

        public static string CreateQueryString(string[] values) {
            if(values == null) {
                return string.Empty; 
            }

            StringBuilder strBuilder = new StringBuilder();
            foreach(string value in values) {
                strBuilder.Append(value + ", ");
            }

            if(strBuilder.Length > 0) {
                // Drops the trailing ", ": {"a","b"} builds "a, b, " and returns "a, b"; an empty
                // array leaves nothing to remove.
                strBuilder.Remove(strBuilder.Length - 2, 2);
            }

            return strBuilder.ToString();
        }
    }
}
