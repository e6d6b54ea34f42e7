/*
 * Root entity with an integer Id, soft-deletion fields and two unmapped dictionaries for user
 * fields and user tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace TelnoVex.R1Engine.Common.Data
{
    public class EntityBase
    {
        [ReadOnly(true)]
        public int Id { get; set; }

        [MaxLength(250)]
        public string UtenteDel { get; set; }
        public DateTime? DataDel { get; set; }
        /// <summary>
        /// Defaults to false; BaseService.Exists treats rows with true as absent.
        /// </summary>
        public bool IsDeleted { get; set; } = false;

        /// <summary>
        /// Initialised empty, so code can add entries without a null check; NotMapped keeps it out
        /// of the database mapping.
        /// </summary>
        [NotMapped]
        public Dictionary<string, object> CampiUtente { get; set; } = new Dictionary<string, object>();

        [NotMapped]
        public Dictionary<string, List<object>> TabelleUtente { get; set; } = new Dictionary<string, List<object>>();
    }
}
