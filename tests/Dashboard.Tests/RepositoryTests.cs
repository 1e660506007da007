/*
 * Exercises the repositories and EfDashboardDbContext that ApiFactory's service container builds,
 * taking them straight from its services instead of calling the API. The tests cover creating a
 * store from bare options, updating a row through a separate instance, the paging overloads of the
 * generic repository, and the null results of ControlRepository lookups with unknown ids.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.Database;
using Dashboard.Infrastructure;
using Dashboard.InfraStructure.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Dashboard.Tests;

/// <summary>The store's repositories as the program builds them, for what no API job reaches.</summary>
public class RepositoryTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    /// <summary>
    /// Each call opens its own scope, so each repository gets its own context; a read that follows
    /// a write therefore goes to the store and not to an entity that is already tracked.
    /// </summary>
    private T Get<T>() => factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

    [Fact]
    public void AContextMadeFromItsOptionsAloneBuildsItsStore()
    {
        // A separate database file under the fixture's folder keeps this context away from the
        // shared store; EnsureCreated returns true only when it had to create the database.
        var options = new DbContextOptionsBuilder<EfDashboardDbContext>().UseSqlite($"Data Source={Path.Combine(factory.Folder, "options-only.db")}").Options;
        using var context = new EfDashboardDbContext(options);
        Assert.True(context.Database.EnsureCreated());
    }

    [Fact]
    public async Task UpdateEntityWritesTheNewValuesOfAnExistingRow()
    {
        var source = new DataSource { Id = Guid.NewGuid(), Name = "Before", ConnectionString = "x", DataSourceEnum = DataSourceEnum.SqlServer };
        await Get<IRepository<DataSource>>().Insert(source);
        // A new instance with the same Id is passed instead of the inserted object, so the update
        // has to work on an entity that this context does not track.
        await Get<IRepository<DataSource>>().UpdateEntity(new DataSource { Id = source.Id, Name = "After", ConnectionString = "x", DataSourceEnum = DataSourceEnum.SqlServer });
        Assert.Equal("After", (await Get<IRepository<DataSource>>().FirstOrDefaultAsNoTracking(x => x.Id == source.Id)).Name);
    }

    [Fact]
    public async Task FindsWithPagingAndOrderGiveThatPage()
    {
        var code = Guid.NewGuid().ToString("N");
        var ids = new[] { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() }.Order(); // saved in key order, so unordered reads give C, A, B
        await Get<IRepository<Control>>().InsertRange(ids.Zip(["C", "A", "B"], (id, name) => new Control { Id = id, Name = name, Code = code, ControlType = ControlTypeEnum.Template }));
        var repository = Get<IRepository<Control>>();
        // Each call makes a fresh model, because FindWithFilters writes Total into the one it
        // receives. Ordered by Name, the rows are A, B and C, so page 2 with a page size of 1 is
        // B.
        PagingParameterModel Second() => new() { Page = 2, PageSize = 1 };

        Assert.Equal(["B"], (await repository.FindBy(x => x.Code == code, "DirectComponents", Second(), x => x.Name)).Select(x => x.Name));
        var paging = Second();
        Assert.Equal(["B"], (await repository.FindWithFilters(x => x.Code == code, "DirectComponents", null, paging, x => x.Name)).Select(x => x.Name));
        Assert.Equal(3, paging.Total);
        Assert.Equal(["B"], (await repository.FindByAsNoTracking(x => x.Code == code, "", Second(), x => x.Name)).Select(x => x.Name));
        Assert.Equal(["B"], (await repository.FindBy(x => x.Code == code, Second(), x => x.Name)).Select(x => x.Name));
        // Called with these nulls, this overload returns all three matching controls.
        Assert.Equal(3, (await repository.FindBy(x => x.Code == code, null, 1, null)).Count);
    }

    [Fact]
    public async Task UnknownFilterAndComponentIdsGiveNull()
    {
        // The lookups are called on ControlRepository itself, so the test relies on the container
        // mapping IControlRepository to that class.
        var controls = (ControlRepository)Get<IControlRepository>();
        Assert.Null(await controls.GetFilterById(Guid.NewGuid()));
        // The control id here is the fixture's common one; only the component id is unknown.
        Assert.Null(await controls.GetAnalysisComponentById(Guid.NewGuid(), ApiFactory.CommonControlId));
        Assert.Null(await controls.GetWidgetComponentById(Guid.NewGuid(), ApiFactory.CommonControlId));
    }
}
