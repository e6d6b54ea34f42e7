/*
 * Tests BaseService through ArticoloService over a MemoryRepository: counting, filtered and paged
 * fetching, lookup by id, deleting, existence checks and validation on save. ArticoloService adds
 * a single rule, so saving an entity without Codice is expected to throw ServiceException carrying
 * the ValidationResult entries. The last test checks that each linked service returns what its
 * in-memory repository holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Exceptions;
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Common.Service;
using TelnoVex.R1Engine.Enums;
using Xunit;

namespace TelnoVex.R1Engine.Common.Tests
{
    /// <summary>
    /// Only validation is supplied here; the other members exercised come from BaseService.
    /// </summary>
    public class ArticoloService : BaseService<Articolo>
    {
        public ArticoloService(IRepository<Articolo> repository) : base(repository)
        {
        }

        /// <summary>
        /// Adds one error naming Codice when it is null or empty, otherwise returns an empty list,
        /// wrapped in an already-completed task.
        /// </summary>
        public override Task<IEnumerable<ValidationResult>> ValidateAsync(Articolo entity)
        {
            var results = new List<ValidationResult>();
            if (string.IsNullOrEmpty(entity.Codice))
                results.Add(new ValidationResult("Codice obbligatorio", nameof(Articolo.Codice)));
            return Task.FromResult<IEnumerable<ValidationResult>>(results);
        }
    }

    public class ServiceTests
    {
        [Fact]
        public async Task BaseService_CountFetchFindSaveDeleteExists()
        {
            var service = new ArticoloService(new MemoryRepository<Articolo>());

            await service.SaveAsync(TestData.Articoli());
            Assert.Equal(4, await service.CountAsync());
            Assert.Equal(2, await service.CountAsync(a => a.Qty > 10));
            Assert.Equal(new[] { "B01", "B02" }, (await service.FetchAsync(a => a.Qty > 10)).Results.Select(a => a.Codice));

            // "Qty > @0" with 5 keeps A02, B01 and B02, so the count is 3. Sorting by Qty
            // descending gives B02, B01, A02, and skipping 1 then taking 1 leaves B01.
            var page = await service.FetchAsync("Qty > @0", new object[] { 5 }, 1, 1, "Qty", true);
            Assert.Equal(3, page.FilteredResultsCount);
            Assert.Equal("B01", page.Results.Single().Codice);

            var articolo = await service.FindByIdAsync(2);
            Assert.Equal("A02", articolo.Codice);
            // After the delete, id 2 no longer exists while id 1 is untouched.
            await service.DeleteAsync(articolo);
            Assert.False(await service.Exists(2));
            Assert.True(await service.Exists(1));
        }

        [Fact]
        public async Task SaveAsync_SavesTheValid_ThrowsWithTheResultsForTheInvalid()
        {
            var repository = new MemoryRepository<Articolo>();
            var service = new ArticoloService(repository);
            var invalid = new Articolo { Id = 9 };

            // A single invalid entity throws with one result naming the Codice member.
            var one = await Assert.ThrowsAsync<ServiceException>(() => service.SaveAsync(invalid));
            Assert.Equal("Codice", one.ValidationResults.Single().MemberName);
            // In a batch, one invalid entity blocks the whole save. Only its error is reported,
            // and the valid A01 is not stored either, so Rows stays empty.
            var many = await Assert.ThrowsAsync<ServiceException>(() => service.SaveAsync(new[] { invalid, new Articolo { Id = 1, Codice = "A01" } }));
            Assert.Equal("Codice obbligatorio", many.ValidationResults.Single().Message);
            Assert.Empty(repository.Rows);

            // The same Id saved with a Codice passes validation and is stored.
            await service.SaveAsync(new Articolo { Id = 1, Codice = "A01" });
            Assert.Single(repository.Rows);
        }

        [Fact]
        public async Task Exists_DoesNotCountDeletedRows()
        {
            var repository = new MemoryRepository<Articolo>();
            // The row is put straight into the list with IsDeleted set; Exists is expected to
            // ignore it.
            repository.Rows.Add(new Articolo { Id = 7, Codice = "X", IsDeleted = true });

            Assert.False(await new ArticoloService(repository).Exists(7));
        }

        [Fact]
        public async Task LinkedServices_FetchFromTheirRepositories()
        {
            var databases = new LinkedDatabaseMemoryRepository();
            databases.Rows.Add(new LinkedDatabase { CompanyName = "ACME" });
            var messages = new LinkedMessageMemoryRepository();
            messages.Rows.Add(new LinkedMessage { MicroServizio = MicroserviceEnum.R1Engine, IdMessaggio = 1, Messaggio = "Ciao" });
            var microservices = new LinkedMicroserviceMemoryRepository();
            microservices.Rows.Add(new LinkedMicroservice { MicroServizio = MicroserviceEnum.R1Engine, BaseUrl = "http://localhost:5000" });

            // The in-memory database repository returns every row, whatever microservice is
            // passed.
            Assert.Equal("ACME", (await new LinkedDatabaseService(databases).FetchConnectionsAsync(MicroserviceEnum.R1Engine)).Single().CompanyName);
            var messageService = new LinkedMessageService(messages);
            Assert.Equal("Ciao", (await messageService.FetchMicroserviceMessagesAsync(MicroserviceEnum.R1Engine)).Single().Messaggio);
            Assert.Equal("Ciao", (await messageService.FetchAllMicroserviceMessagesAsync()).Single().Messaggio);
            Assert.Equal("http://localhost:5000", (await new LinkedMicroserviceService(microservices).FetchMicroservicesInfoAsync()).Single().BaseUrl);
        }
    }
}
