/*
 * Entity pairing a microservice enum value with its base URL string.
 */
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Enums;

namespace TelnoVex.R1Engine.Common.Repository
{
    public class LinkedMicroservice : EntityBase
    {
        public MicroserviceEnum MicroServizio { get; set; }
        public string BaseUrl { get; set; }
    }
}
