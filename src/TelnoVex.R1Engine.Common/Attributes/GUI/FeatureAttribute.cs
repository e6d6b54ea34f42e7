/*
 * Class attribute naming a feature, with an optional sub name and a settable contract name.
 */
using System;

namespace TelnoVex.R1Engine.Common.Attributes.GUI
{
    /// <summary>
    /// A class can carry several of these, and subclasses do not inherit them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class FeatureAttribute : Attribute
    {
        public string Name { get; private set; }
        public string Sub { get; private set; }

        public string ContractName { get; set; }

        public FeatureAttribute(string name, string sub = null)
        {
            this.Name = name;
            this.Sub = sub;
        }
    }
}
