/*
 * Generic service base that forwards counting, fetching, lookup and deletion straight to the
 * injected repository and puts a validation gate in front of saving. SaveAsync calls the virtual
 * ValidateAsync first and writes only when it returns nothing; otherwise it throws
 * ServiceException with those results. The base ValidateAsync returns an empty list, so subclasses
 * override it to add rules.
 */
using TelnoVex.R1Engine.Common.Contracts.Responses;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Exceptions;
using TelnoVex.R1Engine.Common.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TelnoVex.R1Engine.Common.Service
{
    public abstract class BaseService<TEntity> : IService<TEntity>, ITransientService<TEntity> where TEntity : EntityBase
    {
       
        /// <summary>
        /// Public and settable, so the repository can be replaced after construction; every call
        /// below goes through whatever instance it holds at that moment.
        /// </summary>
        public IRepository<TEntity> repository { get; set; }

        public BaseService(IRepository<TEntity> repository) 
        {
            this.repository = repository;
        }

        #region IService implementation

        public virtual async Task<int> CountAsync(Expression<Func<TEntity, bool>> filterExpression = null)
        {
            
            return await repository.CountAsync(filterExpression);
        }

        public virtual async Task DeleteAsync(TEntity entity)
        {
            await repository.DeleteAsync(entity);
        }

        public virtual async Task<SearchResponse<TEntity>> FetchAsync(Expression<Func<TEntity, bool>> filterExpression = null, int? startRowIndex = null, int? maximumRows = null, string sortBy = "", bool isDescending = false)
        {

            return await repository.FetchAsync(filterExpression, startRowIndex, maximumRows, sortBy, isDescending);
        }

        public virtual async Task<TEntity> FindByIdAsync(int id)
        {
            return await repository.FindByIdAsync(id);
        }

        public virtual async Task SaveAsync(TEntity entity)
        {
            var validationresult = await this.ValidateAsync(entity);

            // Any result blocks the save, whatever its ValidationLevel, so warnings stop the write
            // just as errors do.
            if (validationresult.Count() == 0)
            {
                await repository.SaveAsync(entity);
            }
            else
            {
                throw new ServiceException(validationresult.ToList());
            }

        }

        public virtual async Task SaveAsync(IEnumerable<TEntity> entities)
        {

            // Entities are validated and saved one at a time; the first invalid one throws,
            // leaving earlier ones already passed to the repository and later ones unprocessed,
            // and nothing here undoes the earlier saves.
            foreach (var entity in entities)
            {
                var validationresult = await this.ValidateAsync(entity);

                if (validationresult.Count() == 0)
                {
                    await repository.SaveAsync(entity);
                }
                else
                {
                    throw new ServiceException(validationresult.ToList());
                }

            }

        }

        /// <summary>
        /// In this base class the result is always an empty list, so without an override every
        /// entity passes.
        /// </summary>
        public virtual async Task<IEnumerable<ValidationResult>> ValidateAsync(TEntity entity)
        {
            return await Task<List<ValidationResult>>.Run(() =>
            {
                return new List<ValidationResult>();
            });

        }

        public virtual async Task<SearchResponse<TEntity>> FetchAsync(string filterExpression = "", object[] parameters = null, int? startRowIndex = null, int? maximumRows = null, string sortBy = "", bool isDescending = false)
        {
            return await repository.FetchAsync(filterExpression, parameters, startRowIndex, maximumRows, sortBy, isDescending);
        }

        #endregion

        //Funzione di supporto
        public async Task<bool> Exists(int id)
        {
            // Soft-deleted rows do not count: an id whose row has IsDeleted true gives false.
            var count= await repository.CountAsync(c => c.Id == id && c.IsDeleted==false);
            return count > 0;
        }

    }
}
