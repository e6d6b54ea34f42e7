/*
 * Property attribute giving a field name plus validation and visibility settings for the GUI.
 */
using TelnoVex.R1Engine.Enums;
using System;

namespace TelnoVex.R1Engine.Common.Attributes.GUI
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class FieldAttribute : Attribute
    {
        public string Name { get; private set; }
        public PropertyDataValidation DataValidation { get; set; }
        public Boolean IsVisible { get; set; }

        public FieldAttribute(string name)
        {
            this.Name = name;
            // Unless these are set, a field accepts any data and is visible.
            this.DataValidation = PropertyDataValidation.Any;
            this.IsVisible = true;
        }
    }
}
