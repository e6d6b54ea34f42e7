/*
 * Base contract that mirrors the EntityBase and audit fields and marks them for the GUI with Field
 * and GridColumn attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using TelnoVex.R1Engine.Common.Attributes.GUI;
using TelnoVex.R1Engine.Enums;
using System.Text.Json.Serialization;

namespace TelnoVex.R1Engine.Common.Data
{
    public  class ContractBase
    {
        /// <summary>
        /// Id, the user-field dictionaries and the lock and deletion fields are read-only and
        /// hidden both in forms and in the grid.
        /// </summary>
        [Field("Id", DataValidation = PropertyDataValidation.ReadOnly,IsVisible =false)]
        [GridColumn(IsVisible = false)]
        public int Id { get; set; }

        /// <summary>
        /// Unlike EntityBase, these dictionaries have no initializer, so a new contract holds null
        /// for both.
        /// </summary>
        [Field("CampiUtente", DataValidation = PropertyDataValidation.ReadOnly,IsVisible =false)]
        [GridColumn(IsVisible = false)]
        public Dictionary<string, object> CampiUtente { get; set; }

        [Field("TabelleUtente", DataValidation = PropertyDataValidation.ReadOnly, IsVisible = false)]
        [GridColumn(IsVisible = false)]
        public Dictionary<string, List<object>> TabelleUtente { get; set; }

        /// <summary>
        /// The four audit columns are shown in the grid with indexes 100 to 103, far above the -1
        /// default of GridColumnAttribute.
        /// </summary>
        [GridColumn(IsVisible = true, Index = 100)]
        public string UtenteIns { get; set; }

        [GridColumn(IsVisible = true, Index = 101)]
        public DateTime? DataIns { get; set; }

        [GridColumn(IsVisible = true, Index = 102)]
        public string UtenteUpd { get; set; }

        [GridColumn(IsVisible = true, Index = 103)]
        public DateTime? DataUpd { get; set; }

        [Field("Annullato", DataValidation = PropertyDataValidation.ReadOnly, IsVisible = false)]
        [GridColumn(IsVisible = false)]
        public bool? Annullato { get; set; }

        [Field("Annullato", DataValidation = PropertyDataValidation.ReadOnly, IsVisible = false)]
        [GridColumn(IsVisible = false)]
        public string UsrLock { get; set; }

        [Field("Annullato", DataValidation = PropertyDataValidation.ReadOnly, IsVisible = false)]
        [GridColumn(IsVisible = false)]
        public DateTime? DataLock { get; set; }

        /// <summary>
        /// NotMapped keeps IsDeleted out of the mapped schema for this type.
        /// </summary>
        [Field("Annullato", DataValidation = PropertyDataValidation.ReadOnly, IsVisible = false)]
        [GridColumn(IsVisible = false)]
        [NotMapped]
        public bool IsDeleted { get; set; }
    }


}
