/*
 * Entity base that adds user and date fields for insert and update, the Annullato flag and lock
 * fields to EntityBase; user-name columns are limited to 250 characters, and all dates and the
 * flag are nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace TelnoVex.R1Engine.Common.Data
{
    public class AuditEntityBase : EntityBase
    {
        [MaxLength(250)]
        public string UtenteIns { get; set; }
        public DateTime? DataIns { get; set; }
        [MaxLength(250)]
        public string UtenteUpd { get; set; }
        public DateTime? DataUpd { get; set; }
        public bool? Annullato { get; set; }
        [MaxLength(250)]
        public string UsrLock { get; set; }
        public DateTime? DataLock { get; set; }



    }
}
