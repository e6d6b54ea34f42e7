/*
 * Shared fixtures for the tests: the Articolo entity, four fixed Articoli rows, an in-memory
 * IConfiguration builder, and list-backed repositories for IRepository and the linked-data
 * interfaces. MemoryRepository answers every call from its public Rows list with completed tasks,
 * so tests can seed, inspect or clear data while services work on that same list. Filters are LINQ
 * expressions or System.Linq.Dynamic.Core strings, and both fetch overloads page through one Page
 * helper.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Threading.Tasks;
using TelnoVex.R1Engine.Common.Contracts.Responses;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Common.Repository.Configuration;
using TelnoVex.R1Engine.Enums;

namespace TelnoVex.R1Engine.Common.Tests
{
    public class Articolo : EntityBase
    {
        public string Codice { get; set; }
        public string Descrizione { get; set; }
        public int Qty { get; set; }
    }

    public static class TestData
    {
        /// <summary>
        /// A new list is built on each call, so changes made by one test never reach another. A01
        /// has no Descrizione, which the is-null filter test relies on.
        /// </summary>
        public static List<Articolo> Articoli() => new List<Articolo>
        {
            new Articolo { Id = 1, Codice = "A01", Qty = 5 },
            new Articolo { Id = 2, Codice = "A02", Qty = 10, Descrizione = "Maglia" },
            new Articolo { Id = 3, Codice = "B01", Qty = 15, Descrizione = "Gonna" },
            new Articolo { Id = 4, Codice = "B02", Qty = 25, Descrizione = "Giacca" }
        };

        /// <summary>
        /// Each tuple becomes one key/value entry; a colon in the key nests it, as in
        /// "ConnectionStrings:ACME".
        /// </summary>
        public static IConfiguration Settings(params (string Key, string Value)[] settings) =>
            new ConfigurationBuilder()
                .AddInMemoryCollection(settings.Select(s => new KeyValuePair<string, string>(s.Key, s.Value)))
                .Build();
    }

    // The repositories are the caller's to hand in: this one keeps its rows in a list.
    public class MemoryRepository<TEntity> : IRepository<TEntity> where TEntity : EntityBase
    {
        public List<TEntity> Rows { get; } = new List<TEntity>();

        /// <summary>
        /// No transaction context is provided.
        /// </summary>
        public ITransContext TransContext => null;

        public Task<int> CountAsync(Expression<Func<TEntity, bool>> filterExpression = null) =>
            Task.FromResult(Query(filterExpression).Count());

        public Task DeleteAsync(TEntity entity)
        {
            // Removes the instance from the list instead of setting IsDeleted.
            Rows.Remove(entity);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The Id lookup does not look at IsDeleted.
        /// </summary>
        public Task<TEntity> FindByIdAsync(int id) => Task.FromResult(Rows.FirstOrDefault(r => r.Id == id));

        public Task<SearchResponse<TEntity>> FetchAsync(Expression<Func<TEntity, bool>> filterExpression = null,
            int? startRowIndex = null, int? maximumRows = null, string sortBy = "", bool isDescending = false) =>
            Page(Query(filterExpression), startRowIndex, maximumRows, sortBy, isDescending);

        public Task<SearchResponse<TEntity>> FetchAsync(string filterExpression = "", object[] parameters = null,
            int? startRowIndex = null, int? maximumRows = null, string sortBy = "", bool isDescending = false) =>
            Page(string.IsNullOrEmpty(filterExpression) ? Rows.AsQueryable() : Rows.AsQueryable().Where(filterExpression, parameters),
                startRowIndex, maximumRows, sortBy, isDescending);

        public Task SaveAsync(TEntity entity)
        {
            // An instance already in the list is not added again, so repeated saves never create
            // duplicates.
            if (!Rows.Contains(entity))
                Rows.Add(entity);
            return Task.CompletedTask;
        }

        public async Task SaveAsync(IEnumerable<TEntity> entities)
        {
            // Entities are saved one at a time, in order.
            foreach (var entity in entities)
                await SaveAsync(entity);
        }

        /// <summary>
        /// A null filter returns all rows.
        /// </summary>
        private IQueryable<TEntity> Query(Expression<Func<TEntity, bool>> filterExpression) =>
            filterExpression == null ? Rows.AsQueryable() : Rows.AsQueryable().Where(filterExpression);

        private static Task<SearchResponse<TEntity>> Page(IQueryable<TEntity> query, int? startRowIndex, int? maximumRows, string sortBy, bool isDescending)
        {
            // sortBy is a Dynamic LINQ ordering, and " desc" is appended when descending, giving
            // for example "Qty desc".
            if (!string.IsNullOrEmpty(sortBy))
                query = query.OrderBy(sortBy + (isDescending ? " desc" : ""));
            // The count is taken before paging. A null start means 0 and a null maximum takes
            // everything, so start 1 and max 1 over 3 rows gives one result with a count of 3.
            return Task.FromResult(new SearchResponse<TEntity>
            {
                FilteredResultsCount = query.Count(),
                Results = query.Skip(startRowIndex ?? 0).Take(maximumRows ?? int.MaxValue).ToList()
            });
        }
    }

    public class LinkedDatabaseMemoryRepository : MemoryRepository<LinkedDatabase>, ILinkedDatabaseRepository
    {
        /// <summary>
        /// The microservice argument is ignored; every row is returned.
        /// </summary>
        public Task<List<LinkedDatabase>> FetchConnectionsAsync(MicroserviceEnum microservizio) => Task.FromResult(Rows.ToList());
    }

    public class LinkedMessageMemoryRepository : MemoryRepository<LinkedMessage>, ILinkedMessageRepository
    {
        /// <summary>
        /// Only the messages of the given microservice are returned, whereas the method below
        /// returns all of them.
        /// </summary>
        public Task<List<LinkedMessage>> FetchMicroservicesMessagesAsync(MicroserviceEnum microservizio) =>
            Task.FromResult(Rows.Where(m => m.MicroServizio == microservizio).ToList());

        public Task<List<LinkedMessage>> FetchAllMicroservicesMessagesAsync() => Task.FromResult(Rows.ToList());
    }

    public class LinkedMicroserviceMemoryRepository : MemoryRepository<LinkedMicroservice>, ILinkedMicroserviceRepository
    {
        public Task<List<LinkedMicroservice>> FetchMicroservicesInfoAsync() => Task.FromResult(Rows.ToList());
    }
}
