/*
 * Defines the service layer over a repository: the same count, find, fetch, save and delete calls
 * as IRepository, with the repository itself exposed as a settable property. It adds
 * ValidateAsync, which returns validation results for an entity, and Exists, which checks whether
 * an id is present.
 */
using TelnoVex.R1Engine.Common.Contracts.Responses;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Repository;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TelnoVex.R1Engine.Common.Service
{
    public interface IService<TEntity>
        where TEntity : EntityBase
    {
        IRepository<TEntity> repository { get; set; }
        Task<int> CountAsync(Expression<System.Func<TEntity, bool>> filterExpression = null);
        Task DeleteAsync(TEntity entity);
        Task<TEntity> FindByIdAsync(int id);
        Task<SearchResponse<TEntity>> FetchAsync(Expression<System.Func<TEntity, bool>> filterExpression = null,
            int? startRowIndex = null, int? maximumRows = null, string sortBy = "",
            bool isDescending = false);
        Task<SearchResponse<TEntity>> FetchAsync(string filterExpression = "",
         object[] parameters = null, int? startRowIndex = null, int? maximumRows = null, string sortBy = "",
         bool isDescending = false);
        Task SaveAsync(TEntity entity);
        Task SaveAsync(IEnumerable<TEntity> entities);
        Task<IEnumerable<ValidationResult>> ValidateAsync(TEntity entity);
        Task<bool> Exists(int id);


    }
}
