/*
 * Models a table cell with a key, text and a width style. The width can only grow through
 * FixWidth, and each type copies itself without sharing its style.
 */
using System;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    public class CellBox
    {
        public string Key { get; set; }

        public string Content { get; set; }

        public CellStyle Style { get; set; }

        public CellBox Clone()
        {
            // Style is cloned so that widening the copy's width never changes the original cell.
            return new CellBox { Key = this.Key, Content = this.Content, Style = Style.Clone() };
        }
    }

    public class CellStyle
    {
        public int Width { get; set; }

        public CellStyle()
        { }
        
        public CellStyle(int width)
        {
            Width = width;
        }

        /// <summary>
        /// Widens only. On width 8, FixWidth(12) sets 12 and FixWidth(5) leaves 8. It returns this
        /// so calls can be chained.
        /// </summary>
        public CellStyle FixWidth(int width)
        {
            if (width > this.Width)
            {
                this.Width = width;
            }
            return this;
        }

        public CellStyle Clone()
        {
            return new CellStyle { Width = this.Width };
        }
    }
}
