/*
 * Returns the info record for one microservice key.
 */
using TelnoVex.R1Engine.Enums;
namespace TelnoVex.R1Engine.Common.Repository.Configuration
{
    public interface IMicroserviceConfig
    {
        LinkedMicroservice GetMicroserviceInfo(MicroserviceEnum microserviceKey);
    }
}
