/*
 * Article filter contract: a filter type, two boolean flags and twenty string lists, each holding
 * the selected values for one criterion, such as seasons, article groups, brands, codes and the
 * sixteen numbered lists Cara01 to Cara16.
 */
using TelnoVex.R1Engine.Enums;
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Contracts
{
    public class FiltroArticoloContract
    {
        /// <summary>
        /// Tipo is an enum, so a new contract holds the enum's zero value until it is set.
        /// </summary>
        public TipoFiltroArticoloEnum Tipo { get; set; }
        public List<string> Stagioni { get; set; }
        public List<string> GruppiArticolo { get; set; }
        public List<string> Marchi { get; set; }
        /// <summary>
        /// Cara01 to Cara16 are parallel lists of the same type; adding another one needs both a
        /// property and a line in the constructor.
        /// </summary>
        public List<string> Cara01 { get; set; }
        public List<string> Cara02 { get; set; }
        public List<string> Cara03 { get; set; }
        public List<string> Cara04 { get; set; }
        public List<string> Cara05 { get; set; }
        public List<string> Cara06 { get; set; }
        public List<string> Cara07 { get; set; }
        public List<string> Cara08 { get; set; }
        public List<string> Cara09 { get; set; }
        public List<string> Cara10 { get; set; }
        public List<string> Cara11 { get; set; }
        public List<string> Cara12 { get; set; }
        public List<string> Cara13 { get; set; }
        public List<string> Cara14 { get; set; }
        public List<string> Cara15 { get; set; }
        public List<string> Cara16 { get; set; }
        public bool Novita { get; set; }
        public bool Omaggio { get; set; }
        public List<string> Codici { get; set; }

        /// <summary>
        /// The constructor gives every list an empty instance, so callers can add values or
        /// enumerate without a null check; the public setters still let a caller or a deserializer
        /// replace any list with null.
        /// </summary>
        public FiltroArticoloContract()
        {
            Stagioni = new List<string>();
            GruppiArticolo = new List<string>();
            Marchi = new List<string>();
            Cara01 = new List<string>();
            Cara02 = new List<string>();
            Cara03 = new List<string>();
            Cara04 = new List<string>();
            Cara05 = new List<string>();
            Cara06 = new List<string>();
            Cara07 = new List<string>();
            Cara08 = new List<string>();
            Cara09 = new List<string>();
            Cara10 = new List<string>();
            Cara11 = new List<string>();
            Cara12 = new List<string>();
            Cara13 = new List<string>();
            Cara14 = new List<string>();
            Cara15 = new List<string>();
            Cara16 = new List<string>();
            Codici = new List<string>();
        }
    }
}
