/*
 * Property attribute holding the caption text shown as a label; the caption can be set only
 * through the constructor.
 */
using System;

namespace TelnoVex.R1Engine.Common.Attributes.GUI
{
    /// <summary>
    /// Da usare solo sulle properties
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class LabelAttribute : Attribute
    {
        public string Caption { get; private set; }
        public LabelAttribute(string caption)
        {
            this.Caption = caption;
        }
    }
}
