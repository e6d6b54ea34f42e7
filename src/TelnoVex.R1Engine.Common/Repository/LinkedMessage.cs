/*
 * Entity for one message text, keyed by microservice, language and a numeric message id;
 * LinkedMessageService reads lists of these.
 */
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Enums;
using TelnoVex.R1Engine.Enums;

namespace TelnoVex.R1Engine.Common.Repository
{
    public class LinkedMessage : EntityBase
    {
        public MicroserviceEnum MicroServizio { get; set; }
        public LanguagesEnum Lingua { get; set; }
        public int IdMessaggio { get; set; }
        public string Messaggio { get; set; }
    }
}
