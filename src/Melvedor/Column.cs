/*
 * Holds one table column's settings as plain properties and turns them into an input-validation
 * rule string. FormatInputValidate picks a rule template by comparing Type with fixed resource
 * strings and fills in Name, and sometimes Length. Input and CInput then replace a placeholder in
 * that rule with text built from the table name and the capitalized column name, or strip the
 * placeholders when no table name is given.
 */
using System;

namespace Melvedor
{
    public class Column
    {
        /// <summary>
        /// New columns are nullable until Null is set to false.
        /// </summary>
        bool _null = true;
        bool _primary;
        bool _auto;
        string _name;
        string _describe;
        string _default;
        string _type;
        int _length;
        string _index;

        public Column()
        {
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public string Describe
        {
            get
            {
                return _describe;
            }
            set
            {
                _describe = value;
            }
        }
        /// <summary>
        /// 主键
        /// </summary>
        public bool Primary
        {
            get
            {
                return _primary;
            }
            set
            {
                _primary = value;
            }
        }
        /// <summary>
        /// 可为空
        /// </summary>
        public bool Null
        {
            get
            {
                return _null;
            }
            set
            {
                _null = value;
            }
        }
        public string Default
        {
            get
            {
                return _default;
            }
            set
            {
                _default = value;
            }
        }
        /// <summary>
        /// 数据类型
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        /// <summary>
        /// 长度
        /// </summary>
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }
        /// <summary>
        /// 索引
        /// </summary>
        public string Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        /// <summary>
        /// 自增
        /// </summary>
        public bool Auto
        {
            get
            {
                return _auto;
            }
            set
            {
                _auto = value;
            }
        }
        /// <summary>
        /// 输入规则
        /// </summary>
        public string Input(string tablename)
        {
            // With a table name, the placeholder becomes text formatted from the table name and
            // ToUpper(Name); without one, both placeholders are removed.
            string input = FormatInputValidate(tablename);

            if (!string.IsNullOrEmpty(tablename))
            {
                input = input.Replace(ResourceStrings2.GetString(-1056044557),
                    string.Format(ResourceStrings2.GetString(-1056044546), tablename, ToUpper(Name)));
            }
            else
            {
                input = input.Replace(ResourceStrings2.GetString(-1056044767), string.Empty);
                input = input.Replace(ResourceStrings2.GetString(-1056044557), string.Empty);
            }

            return input;
        }
        /// <summary>
        /// 格式化规则
        /// </summary>
        public string CInput(string tablename)
        {
            // Same steps as Input, except that the placeholder is replaced using a different
            // format string.
            string input = FormatInputValidate(tablename);

            if (!string.IsNullOrEmpty(tablename))
            {
                input = input.Replace(ResourceStrings2.GetString(-1056044557),
                    string.Format(ResourceStrings2.GetString(-1056044745), tablename, ToUpper(Name)));
            }
            else
            {
                input = input.Replace(ResourceStrings2.GetString(-1056044767), string.Empty);
                input = input.Replace(ResourceStrings2.GetString(-1056044557), string.Empty);
            }

            return input;
        }
        /// <summary>
        /// Type must equal one of the resource strings exactly, case included; an unmatched or null
        /// type falls through to the last, general template.
        /// </summary>
        string FormatInputValidate(string tablename)
        {
            string content = string.Empty;
            string type = Type;
            if (type == ResourceStrings2.GetString(-1056030784)
                || type == ResourceStrings2.GetString(-1056030771))
            {
                // Length matters only for this first group. Below 200 it is written into the rule,
                // so Length 50 fills the template with Name and 50, while 200 or more uses the
                // same Name-only template as the next branch.
                if (Length < 200)
                {
                    content = string.Format(ResourceStrings2.GetString(-1056044903), Name, Length);
                }
                else
                {
                    content = string.Format(ResourceStrings2.GetString(-1056044729), Name);
                }
            }
            else if (type == ResourceStrings2.GetString(-1056030949))
            {
                content = string.Format(ResourceStrings2.GetString(-1056044729), Name);
            }
            else if (type == ResourceStrings2.GetString(-1056030923)
                || type == ResourceStrings2.GetString(-1056030913)
                || type == ResourceStrings2.GetString(-1056030900)
                || type == ResourceStrings2.GetString(-1056030885)
                || type == ResourceStrings2.GetString(-1056030871)
                || type == ResourceStrings2.GetString(-1056030860))
            {
                content = string.Format(ResourceStrings2.GetString(-1056044819), Name);
            }
            else if (type == ResourceStrings2.GetString(-1056030940))
            {
                content = string.Format(ResourceStrings2.GetString(-1056044994), Name);
            }
            else
            {
                content = string.Format(ResourceStrings2.GetString(-1056045168), Name);
            }
            return content;
        }
        #region Helper 方法 ----
        /// <summary>
        /// Capitalizes the first character and lower-cases the rest, so "userNAME" becomes
        /// "Username". Null or empty input returns null.
        /// </summary>
        public string ToUpper(string content)
        {
            if (string.IsNullOrEmpty(content)) return null;
            return char.ToUpper(content[0]).ToString() + content.Substring(1).ToLower();
        }
        #endregion
    }
}
