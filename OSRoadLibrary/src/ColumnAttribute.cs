/*
 * Marks public properties with a column visibility, an optional header text and an optional format
 * string, and reads those marks back. Each static member reflects over the public instance
 * properties of Element and returns a new list or dictionary keyed by property name.
 * ShowableColumns and GetColumnsWithVisibility give property names to show or to filter by
 * visibility. ExplicitHeadingColumns and FormattedColumns map names to header text or format.
 * Reflection is repeated on every call, so nothing is cached between calls.
 */
using System;
using System.Collections.Generic;

namespace Dalrinex.NorreRio.OSRoadLibrary
{
    /// <summary>
    /// AllowMultiple is false, so a property carries zero or one ColumnAttribute, and the readers
    /// below only need to handle those two cases.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ColumnAttribute : Attribute
    {
        #region Ctor

        public ColumnAttribute(ColumnVisibility visibility)
        {
            this.Visibility = visibility;
            // Defaults are empty strings rather than null. The IsNullOrEmpty filters in
            // ExplicitHeadingColumns and FormattedColumns treat a null or empty argument as "not
            // set" and leave that property out.
            this.HeaderText = string.Empty;
            this.Format = string.Empty;
        }

        public ColumnAttribute(ColumnVisibility visibility, string headerText)
        {
            this.Visibility = visibility;
            this.HeaderText = headerText;
            this.Format = string.Empty;
        }

        public ColumnAttribute(ColumnVisibility visibility, string headerText, string format)
        {
            this.Visibility = visibility;
            this.HeaderText = headerText;
            this.Format = format;
        }
        #endregion

        #region Properties

        public ColumnVisibility Visibility
        {
            get;
            private set;
        }

        public string HeaderText
        {
            get;
            private set;
        }

        public string Format
        {
            get;
            private set;
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Returns a list of headings which should be displayed on the ElementView.
        /// </summary>
        public static List<string> ShowableColumns
        {
            get
            {
                List<string> showables = new List<string>();
                var props = typeof(Element).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                foreach (var prop in props)
                {
                    var attributes = prop.GetCustomAttributes(typeof(ColumnAttribute), true);
                    // A property with one attribute is listed unless it is marked Hidden.
                    if (attributes.Length == 1)
                    {
                        var attribute = (ColumnAttribute)attributes[0];
                        if (attribute.Visibility != ColumnVisibility.Hidden)
                        {
                            showables.Add(prop.Name);
                        }
                    }
                    else if (attributes.Length == 0)
                    {
                        showables.Add(prop.Name);
                    }
                }
                return showables;
            }
        }

        public static Dictionary<string, string> ExplicitHeadingColumns
        {
            get
            {
                Dictionary<string, string> list = new Dictionary<string, string>();
                var props = typeof(Element).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                foreach (var prop in props)
                {
                    var attributes = prop.GetCustomAttributes(typeof(ColumnAttribute), true);
                    if (attributes.Length == 1)
                    {
                        var attribute = (ColumnAttribute)attributes[0];
                        // Only properties with a non-empty header are added. Keys are property
                        // names, which are unique per type, so Add does not meet a duplicate key.
                        if (!string.IsNullOrEmpty(attribute.HeaderText))
                        {
                            list.Add(prop.Name, attribute.HeaderText);
                        }
                    }
                }
                return list;
            }
        }

        public static Dictionary<string, string> FormattedColumns
        {
            get
            {
                Dictionary<string, string> list = new Dictionary<string, string>();
                var props = typeof(Element).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                foreach (var prop in props)
                {
                    var attributes = prop.GetCustomAttributes(typeof(ColumnAttribute), true);
                    if (attributes.Length == 1)
                    {
                        var attribute = (ColumnAttribute)attributes[0];
                        // Only properties whose attribute gives a non-empty format string are
                        // included.
                        if (!string.IsNullOrEmpty(attribute.Format))
                        {
                            list.Add(prop.Name, attribute.Format);
                        }
                    }
                }
                return list;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns the names of properties whose attribute has exactly the given visibility. Unlike
        /// ShowableColumns, properties without an attribute are never included.
        /// </summary>
        public static List<string> GetColumnsWithVisibility(ColumnVisibility visibility)
        {
            List<string> list = new List<string>();
            var props = typeof(Element).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            foreach (var prop in props)
            {
                var attributes = prop.GetCustomAttributes(typeof(ColumnAttribute), true);
                if (attributes.Length == 1)
                {
                    var attribute = (ColumnAttribute)attributes[0];
                    if (attribute.Visibility == visibility)
                    {
                        list.Add(prop.Name);
                    }
                }
            }
            return list;
        }
         
        #endregion
    }
}
