/*
 * Holds one search condition: field, value, operator text and the connective to the next
 * condition. It can be built from a SqlSign value, which ConvertSqlSign maps to text, or from
 * operator text given directly. The SqlSign constructors always link with "and"; only the text
 * constructor accepts another connective.
 */
using System;

namespace PosClient.GeneralQuery
{
    /// <summary>
    /// 一个查询条件：字段、值、运算符及与下一条件的连接词。
    /// </summary>
    public class SearchInfo
    {
        private string fieldName;
        private object fieldValue;
        private string strSqlSign;
        /// <summary>
        /// Stays "and" when the text constructor gets a null, empty or blank connective.
        /// </summary>
        private string linked = "and";
        /// <summary>
        /// Stays false unless set through the four-argument SqlSign constructor or the property.
        /// </summary>
        private bool excludeIfEmpty;

        public SearchInfo(string fieldName, object fieldValue, SqlSign sqlSign)
            : this(fieldName, fieldValue, sqlSign, false)
        {
        }

        /// <summary>
        /// 运算符以文本给出：=、&lt;&gt;、&gt;、&lt;、&gt;=、&lt;=、like（以值开头）、not like（不以值开头）、
        /// include（包含值）、ex（不包含值）；linked 为 and 或 or，空则为 and。
        /// </summary>
        public SearchInfo(string fieldName, object fieldValue, string sqlSign, string linked)
        {
            this.fieldName = fieldName;
            this.fieldValue = fieldValue;
            // A null operator becomes "=". Other text is trimmed but neither checked nor
            // lowercased, e.g. " like " becomes "like".
            this.strSqlSign = sqlSign == null ? "=" : sqlSign.Trim();
            // Whitespace-only text keeps the default "and"; " or " becomes "or".
            if (!string.IsNullOrEmpty(linked) && linked.Trim().Length > 0)
            {
                this.linked = linked.Trim();
            }
        }

        /// <summary>
        /// excludeIfEmpty 为 true 时，值为空的条件不参与查询。
        /// </summary>
        public SearchInfo(string fieldName, object fieldValue, SqlSign sqlSign, bool excludeIfEmpty)
            : this(fieldName, fieldValue, ConvertSqlSign(sqlSign), "and")
        {
            // Set after the chained constructor has run, because the text constructor has no
            // parameter for this flag.
            this.excludeIfEmpty = excludeIfEmpty;
        }

        /// <summary>字段名</summary>
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        /// <summary>字段值</summary>
        public object FieldValue
        {
            get { return fieldValue; }
            set { fieldValue = value; }
        }

        /// <summary>运算符文本（无空格），如 "="、"like"</summary>
        public string StrSqlSign
        {
            get { return strSqlSign; }
            set { strSqlSign = value; }
        }

        /// <summary>与下一条件的连接词，默认 "and"</summary>
        public string Linked
        {
            get { return linked; }
            set { linked = value; }
        }

        /// <summary>值为空时不参与查询</summary>
        public bool ExcludeIfEmpty
        {
            get { return excludeIfEmpty; }
            set { excludeIfEmpty = value; }
        }

        /// <summary>
        /// SqlSign 转为 SearchCondition 所认的运算符文本；Like 为 "like"（SearchCondition 生成 like '值%'）。
        /// </summary>
        public static string ConvertSqlSign(SqlSign sqlSign)
        {
            // Any SqlSign value not listed here falls through to "=". The text forms "not like",
            // "include" and "ex" cannot come from this mapping and can only be passed as text.
            switch (sqlSign)
            {
                case SqlSign.Like: return "like";
                case SqlSign.NotEqual: return "<>";
                case SqlSign.MoreThan: return ">";
                case SqlSign.LessThan: return "<";
                case SqlSign.MoreThanOrEqual: return ">=";
                case SqlSign.LessThanOrEqual: return "<=";
                default: return "=";
            }
        }
    }
}
