/*
 * Service for LinkedMessage entities; besides the inherited CRUD it exposes two message lookups,
 * one across all microservices and one for a single MicroserviceEnum value, each passed straight
 * to the specific repository.
 */
using TelnoVex.R1Engine.Common.Data;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using TelnoVex.R1Engine.Common.Contracts.Responses;
using TelnoVex.R1Engine.Common.Exceptions;
using TelnoVex.R1Engine.Common.Repository.Configuration;
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Enums;

namespace TelnoVex.R1Engine.Common.Service
{
    public class LinkedMessageService : BaseService<LinkedMessage>, ILinkedMessageService
    {
        /// <summary>
        /// Holds the constructor's repository a second time under its specific interface, since the
        /// base property is typed only as IRepository.
        /// </summary>
        private ILinkedMessageRepository lnkrepository;


        public LinkedMessageService(ILinkedMessageRepository repository) : base(repository)
        {
            lnkrepository = repository;
        }

        //Funzioni di supporto
        public async Task<List<LinkedMessage>> FetchAllMicroserviceMessagesAsync()
        {
            return await lnkrepository.FetchAllMicroservicesMessagesAsync();
        }
        public async Task<List<LinkedMessage>> FetchMicroserviceMessagesAsync(MicroserviceEnum microserviceKey)
        {
            return await lnkrepository.FetchMicroservicesMessagesAsync(microserviceKey);
        }
    }
}
