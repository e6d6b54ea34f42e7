/*
 * Service for LinkedDatabase entities: the inherited members cover generic CRUD through the base
 * repository, and the extra method reaches the specific repository for the connections belonging
 * to one microservice.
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
    public class LinkedDatabaseService : BaseService<LinkedDatabase>, ILinkedDatabaseService
    {
        /// <summary>
        /// Same object as the base repository, kept under its specific interface so
        /// FetchConnectionsAsync can be called without a cast.
        /// </summary>
        private ILinkedDatabaseRepository lnkrepository;

        public LinkedDatabaseService(ILinkedDatabaseRepository repository) : base(repository)
        {
            lnkrepository = repository;
        }

        //Funzioni di supporto
        public async Task<List<LinkedDatabase>> FetchConnectionsAsync(MicroserviceEnum microservizio)
        {
            return await lnkrepository.FetchConnectionsAsync(microservizio);
        }

    }
}
