/*
 * Collects query conditions in a sorted list and turns them into the text that follows a SQL where
 * clause. Conditions added with an int sort key come first, in ascending key order, and those
 * keyed by field name follow in string order. Each condition is stored as a SearchInfo and read
 * back through its FieldName, FieldValue, StrSqlSign, Linked and ExcludeIfEmpty members. The
 * AddCondition overloads return the same instance so calls can be chained, and BuildConditionSql
 * walks the list once, wrapping each condition in parentheses and ending it with its link word.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data;
using System.Collections;

namespace PosClient.GeneralQuery
{
    /// <summary>
    /// 查询条件。
    /// </summary>
    internal class SearchCondition
    {
        // 按 sort 由小到大取出条件；按字段名加入的条件排在其后
        private SortedList conditionTable = new SortedList(System.Collections.Generic.Comparer<object>.Create(
            delegate(object x, object y) { return (x is int) == (y is int) ? Comparer.Default.Compare(x, y) : (x is int ? -1 : 1); }));

        /// <summary>
        /// This returns the live list rather than a copy, so entries added or removed through it
        /// change what BuildConditionSql produces.
        /// </summary>
        public SortedList ConditionTable
        {
            get { return conditionTable; }
        }

        /// <summary>
        /// 添加查询条件。
        /// </summary>
        /// <param name="fielName"></param>
        /// <param name="fieldValue"></param>
        /// <param name="sqlSign"></param>
        /// <returns></returns>
        public SearchCondition AddCondition(string fielName, object fieldValue, SqlSign sqlSign)
        {
            // The field name is the key, so adding a second condition on the same field throws an
            // ArgumentException from SortedList.
            conditionTable.Add(fielName, new SearchInfo(fielName, fieldValue, sqlSign));

            return this;
        }
        public SearchCondition AddCondition(string fielName, object fieldValue, string sqlSign,string linked,int sort)
        {
            // The sort number is the key, so it must be unique among the sorted conditions, and it
            // alone decides this condition's position.
            conditionTable.Add(sort, new SearchInfo(fielName, fieldValue, sqlSign,linked));

            return this;
        }
        public SearchCondition AddCondition(string fielName, object fieldValue,SqlSign sqlSign, bool excludeIfEmpty)
        {
            conditionTable.Add(fielName, new SearchInfo(fielName, fieldValue,sqlSign,excludeIfEmpty));

            return this;
        }

        public string BuildConditionSql()
        {
            string strSql=string.Empty;

            //将哈希表中的对象取出比安城查询语句中的where之后的语句。
            string conditionSql = string.Empty;
            SearchInfo searchInfo = null;
            StringBuilder sb = new StringBuilder();
            // Entries come out in key order, so keys 2, "Name" and 1 are emitted as 1, 2 and then
            // Name.
            foreach (DictionaryEntry item in conditionTable)
            {
                searchInfo = (SearchInfo)item.Value;
                if (searchInfo.ExcludeIfEmpty)
                {
                    // Convert.ToString turns null into an empty string, so a null value is skipped
                    // here just like an empty one.
                    if (string.IsNullOrEmpty(Convert.ToString(searchInfo.FieldValue)))
                        continue;
                }
                if (searchInfo.StrSqlSign.ToLower() == "like" || searchInfo.StrSqlSign.ToLower()=="not like")
                {
                    // like and not like match on a prefix, so field Name, value O'Ne and link and
                    // give " (Name like 'O''Ne%') and".
                    sb.AppendFormat(" ({0} {1} '{2}') {3}",
                        searchInfo.FieldName, searchInfo.StrSqlSign, 
                        string.Format("{0}%",EscapeSqlValue(searchInfo.FieldValue)), searchInfo.Linked);
                }
                else if (searchInfo.StrSqlSign.ToLower() == "include")
                {
                    // include becomes a contains search, so the value ab is written as like
                    // '%ab%'.
                    sb.AppendFormat(" ({0} {1} '{2}') {3}",
                        searchInfo.FieldName, "like", 
                        string.Format("%{0}%",EscapeSqlValue(searchInfo.FieldValue)), searchInfo.Linked);
                }
                else if (searchInfo.StrSqlSign.ToLower() == "ex")
                {
                    // ex is the negated contains search, so the value ab is written as not like
                    // '%ab%'.
                    sb.AppendFormat(" ({0} {1} '{2}') {3}",
                        searchInfo.FieldName, "not like", 
                        string.Format("%{0}%",EscapeSqlValue(searchInfo.FieldValue)), searchInfo.Linked);
                }
                else
                {
                    // Any other sign is inserted as written, and the value is always quoted, so
                    // sign = with value 5 and link and gives " (Qty = '5') and".
                    sb.AppendFormat(" ({0} {1} '{2}') {3}",
                    searchInfo.FieldName, searchInfo.StrSqlSign, EscapeSqlValue(searchInfo.FieldValue), searchInfo.Linked);
                }
            }
            // An empty builder means there were no conditions or all of them were skipped, and in
            // that case an empty string is returned.
            if (sb.Length > 2)
            {
                // This cuts the last three characters to drop the final link word, so " (A = '1')
                // and" becomes " (A = '1') " and " (A = '1') or" becomes " (A = '1')".
                conditionSql = " " + sb.ToString().Substring(0, sb.Length - 3);
            }

            return conditionSql;
        }

        private static string EscapeSqlValue(object fieldValue)
        {
            // Single quotes are doubled so the value stays inside its quoted literal, so O'Ne
            // becomes O''Ne.
            return Convert.ToString(fieldValue).Replace("'", "''");
        }

        private string ConvertSqlOperator(SqlSign sqlSign)
        {
            string operatorStr = " = ";
            switch (sqlSign)
            {
                case SqlSign.Equal: operatorStr = " = "; break;
                case SqlSign.LessThan: operatorStr = " < "; break;
                case SqlSign.LessThanOrEqual: operatorStr = " <= "; break;
                case SqlSign.Like: operatorStr = " Like "; break;
                case SqlSign.MoreThan: operatorStr = " > "; break;
                case SqlSign.MoreThanOrEqual: operatorStr = " >= "; break;
                case SqlSign.NotEqual: operatorStr = " <> "; break;
            }

            return operatorStr;
        }

        private DbType GetFieldDbType(object fieldValue)
        {
            DbType fieldDbType = DbType.String;

            switch (fieldValue.GetType().ToString())
            {
                case "System.Int16": fieldDbType = DbType.Int16; break;
                case "System.UInt16": fieldDbType = DbType.UInt16; break;
                case "System.Single": fieldDbType = DbType.Single; break;
                case "System.UInt32": fieldDbType = DbType.UInt32; break;
                case "System.Int32": fieldDbType = DbType.Int32; break;
                case "System.UInt64": fieldDbType = DbType.UInt64; break;
                case "System.Int64": fieldDbType = DbType.Int64; break;
                case "System.String": fieldDbType = DbType.String; break;
                case "System.Double": fieldDbType = DbType.Double; break;
                case "System.Decimal": fieldDbType = DbType.Decimal; break;
                case "System.Byte": fieldDbType = DbType.Byte; break;
                case "System.Boolean": fieldDbType = DbType.Boolean; break;
                case "System.DateTime": fieldDbType = DbType.DateTime; break;
                case "System.Guid": fieldDbType = DbType.Guid; break;
            }

            return fieldDbType;
        }
    }
}
