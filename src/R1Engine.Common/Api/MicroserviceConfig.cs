/*
 * Loads every microservice info record once, in the constructor, by blocking on the service fetch,
 * then answers lookups from that list. GetMicroserviceInfo returns the first record whose
 * MicroServizio equals the key, or null if none does.
 */
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Common.Repository.Configuration;
using TelnoVex.R1Engine.Common.Service;
using TelnoVex.R1Engine.Enums;
using System.Collections.Generic;
using System.Linq;

namespace TelnoVex.R1Engine.Common.Api
{
    public class MicroserviceConfig : IMicroserviceConfig
    {

        public List<LinkedMicroservice> Microservices { get; set; }
        private ILinkedMicroserviceService linkedService;

        public MicroserviceConfig(ILinkedMicroserviceService linkedService)
        {
            this.linkedService = linkedService;
            if (Microservices == null)
            {
                this.InitMicroservices();
            }
        }
        public LinkedMicroservice GetMicroserviceInfo(MicroserviceEnum microserviceKey)
        {
            return Microservices
                .Where(p => p.MicroServizio == microserviceKey)
                .FirstOrDefault();
        }

        #region Private Methods
        private void InitMicroservices()
        {
            // .Result makes the constructor wait for the fetch, so a failed fetch surfaces as an
            // exception during construction.
            List<LinkedMicroservice> linkedMicroservices = this.linkedService.FetchMicroservicesInfoAsync().Result;
            Microservices = new List<LinkedMicroservice>();
            Microservices.AddRange(linkedMicroservices);
        }

        #endregion

    }
}
