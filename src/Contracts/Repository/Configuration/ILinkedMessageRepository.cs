/*
 * Extends the generic LinkedMessage repository with two queries: the messages of one microservice,
 * and the messages of all microservices.
 */
using TelnoVex.R1Engine.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelnoVex.R1Engine.Common.Repository.Configuration
{
    public interface ILinkedMessageRepository : IRepository<LinkedMessage>
    {
        Task<List<LinkedMessage>> FetchMicroservicesMessagesAsync(MicroserviceEnum microservizio);
        Task<List<LinkedMessage>> FetchAllMicroservicesMessagesAsync();

    }
}
