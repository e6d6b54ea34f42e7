/*
 * Service over LinkedMessage records adding queries for one microservice's messages or for all of
 * them; MessageConfig uses the per-microservice one to load its message cache.
 */
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelnoVex.R1Engine.Common.Service
{
    public interface ILinkedMessageService: IService<LinkedMessage>
    {
        Task<List<LinkedMessage>> FetchMicroserviceMessagesAsync(MicroserviceEnum microserviceKey);
        Task<List<LinkedMessage>> FetchAllMicroserviceMessagesAsync();
    }
}
