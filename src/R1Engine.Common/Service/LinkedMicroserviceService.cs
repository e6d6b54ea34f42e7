/*
 * Service for LinkedMicroservice entities that adds one call returning microservice information
 * from the specific repository, alongside the CRUD inherited from BaseService.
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
    public class LinkedMicroserviceService : BaseService<LinkedMicroservice>, ILinkedMicroserviceService
    {
        /// <summary>
        /// Same instance as the base repository, typed as ILinkedMicroserviceRepository so the
        /// extra query can be reached.
        /// </summary>
        private ILinkedMicroserviceRepository lnkrepository;


        public LinkedMicroserviceService(ILinkedMicroserviceRepository repository) : base(repository)
        {
            lnkrepository = repository;
        }

        //Funzioni di supporto
        public async Task<List<LinkedMicroservice>> FetchMicroservicesInfoAsync()
        {
            // Returns the repository's list as is; no filtering or validation happens here.
            return await lnkrepository.FetchMicroservicesInfoAsync();
        }
    }
}
