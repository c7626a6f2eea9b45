/*
 * Screens a SQL query text and returns false with a Dutch reason in the out parameter when it
 * rejects it. IsQuerySafe first normalizes the text: Unicode NFKC, comments removed,
 * non-whitespace control characters dropped and whitespace collapsed. It then blanks string
 * literals so their contents cannot trip the keyword checks. Finally it requires a single
 * statement that starts with SELECT and contains none of the forbidden words.
 */
using Bank_Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Bank_WPF.ViewModels
{
    internal class Security
    {
        public static class clsQueryValidator
        {
            private static readonly string[] AllowedKeywords = new[]
            {
            "SELECT","FROM","WHERE","GROUP","BY","ORDER","HAVING","TOP","DISTINCT",
            "AND","OR","NOT","IN","BETWEEN","LIKE","IS","NULL","AS","CASE","WHEN","THEN","END",
            "COUNT","SUM","AVG","MIN","MAX"
        };
            /// <summary>
            /// Each entry is matched as a whole word in the upper-cased text, so a column named
            /// UPDATED passes while UPDATE is rejected.
            /// </summary>
            private static readonly string[] ForbiddenKeywords = new[]
            {
            "DROP","DELETE","UPDATE","INSERT","TRUNCATE","ALTER","CREATE","EXEC","MERGE",
            "DBCC","USE","GRANT","DENY","REVOKE","BACKUP","RESTORE","ATTACH","DETACH",
            "KILL","XP_","SP_","TRAN","COMMIT","ROLLBACK","LOGIN","ADMIN"
        };
            // A string literal in single or in double quotes; a doubled quote stays inside it.
            private const string SingleQuoted = @"'([^']|'')*'";
            private const string DoubleQuoted = @"""([^""]|"""")*""";
            public static bool IsQuerySafe(string query, out string reason)
            {
                reason = "";
                if (string.IsNullOrWhiteSpace(query))
                {
                    reason = "Query is leeg.";
                    return false;
                }
                // When CurrentUser.IsAuthenticatedSpec is true, every non-empty query is accepted
                // without any of the checks below.
                if (CurrentUser.IsAuthenticatedSpec==true) return true;
                var q = StripCommentsAndNormalize(query);
                // Literals are blanked only after comments are stripped, so a ';' or "DROP" inside
                // quotes, as in WHERE x = 'a;b', no longer counts.
                var up = RemoveStringLiterals(q).ToUpperInvariant().Trim();
                if (up.Contains(";"))
                { reason = "Meerdere statements (;) zijn niet toegestaan."; return false; }
                // The trailing space matters. Because whitespace was collapsed to single spaces,
                // "SELECT\n*" passes as "SELECT *", while a bare "SELECT" or "SELECTX" is
                // rejected.
                if (!up.StartsWith("SELECT "))
                { reason = "Alleen SELECT-statements zijn toegestaan."; return false; }
                foreach (var f in ForbiddenKeywords)
                    if (Regex.IsMatch(up, @"\b" + Regex.Escape(f.ToUpperInvariant()) + @"\b"))
                    { reason = "Gebruik van verboden keyword: " + f; return false; }
                var tokens = Regex.Matches(up, @"[A-Z_][A-Z0-9_]*").Cast<Match>().Select(m => m.Value).Distinct();
                foreach (var t in tokens)
                    if (!AllowedKeywords.Contains(t))
                        if (!Regex.IsMatch(t, @"^[A-Z_][A-Z0-9_]*$"))
                        { reason = "Onverwacht token: " + t; return false; }
                return true;
            }
            private static string StripCommentsAndNormalize(string sql)
            {
                if (string.IsNullOrEmpty(sql)) return sql;
                // NFKC folds compatibility forms such as fullwidth letters into plain ones, so
                // fullwidth DROP is caught like ASCII DROP.
                var nfkc = sql.Normalize(NormalizationForm.FormKC);
                // String literals are matched in the same pass, so a -- or /* inside a literal starts no
                // comment and a quote inside a comment starts no literal.
                string noComments = Regex.Replace(nfkc, SingleQuoted + "|" + DoubleQuoted + @"|/\*[\s\S]*?\*/|--[^\r\n]*",
                    m => m.Value[0] == '/' || m.Value[0] == '-' ? string.Empty : m.Value);

                // Dropping control characters closes up any gap they made, so "DR\0OP" becomes
                // "DROP" and is caught by the keyword check.
                var sb = new System.Text.StringBuilder();
                foreach (var ch in noComments)
                {
                    if (char.IsControl(ch) && !char.IsWhiteSpace(ch)) continue;
                    sb.Append(ch);
                }
                // Any run of spaces, tabs or line breaks becomes one space, and the ends are
                // trimmed.
                string normalized = Regex.Replace(sb.ToString(), @"\s+", " ").Trim();
                return normalized;
            }
            private static string RemoveStringLiterals(string sql)
            {
                if (string.IsNullOrEmpty(sql)) return sql;
                // Each literal becomes an empty pair of quotes, so it keeps its place in the
                // statement but loses its contents.
                string tmp = Regex.Replace(sql, SingleQuoted, "''", RegexOptions.Singleline);
                tmp = Regex.Replace(tmp, DoubleQuoted, "\"\"", RegexOptions.Singleline);
                return tmp;
            }
        }
    }
}
