/*
 * Property attribute that controls a grid column's visibility, editability and position.
 */
using System;

namespace TelnoVex.R1Engine.Common.Attributes.GUI
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class GridColumnAttribute : Attribute
    {
        public Boolean IsVisible { get; set; }
        public Boolean IsEditable { get; set; }
        public short Index { get; set; }

        public GridColumnAttribute()
        {
            this.IsVisible = true;
            this.IsEditable = false;
            // Defaults: visible, not editable, and an Index of -1 when no position is given.
            this.Index = -1;
        }
    }
}
