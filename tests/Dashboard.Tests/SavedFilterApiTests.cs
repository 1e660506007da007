/*
 * Drives the saved filter endpoints over HTTP with clients from ApiFactory. Two clients made for
 * different new ids save, list and delete filters on the fixture's common control, which shows
 * that a private filter is listed only for its owner and that only the owner may delete. Two more
 * tests check the status and error body for a request without a token and for a body without a
 * filter name.
 */
using System.Net;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.SavedFilters;

namespace Dashboard.Tests;

public class SavedFilterApiTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    private const string Api = "dashboardApi/SavedFilter/";

    [Fact]
    public async Task SavedFiltersAreSavedListedPerUserAndDeletedByTheirOwner()
    {
        // Separate new ids give two distinct callers, and only owner creates filters.
        var owner = factory.ClientFor(Guid.NewGuid());
        var other = factory.ClientFor(Guid.NewGuid());
        var control = ApiFactory.CommonControlId;
        var mine = await owner.PostJson(Api + "NewSavedFilter", new NewSavedFilterDto { ControlId = control, FilterName = "mine", FilterRules = "{}", IsPrivate = true }).Read<SavedFilterDto>();
        // IsPrivate is left unset here, so this filter is listed for the other user too.
        var shared = await owner.PostJson(Api + "NewSavedFilter", new NewSavedFilterDto { ControlId = control, FilterName = "shared", FilterRules = "{}" }).Read<SavedFilterDto>();
        Assert.True(mine.Success);

        var ownerList = await owner.GetAsync($"{Api}GetSavedFilter/{control}/false").Read<List<SavedFilterDto>>();
        var otherList = await other.GetAsync($"{Api}GetSavedFilter/{control}/false").Read<List<SavedFilterDto>>();
        // The test does not rely on the listing order, hence Order.
        Assert.Equal(["mine", "shared"], ownerList.Data.Select(x => x.FilterName).Order());
        Assert.Equal(["shared"], otherList.Data.Select(x => x.FilterName));

        var refused = await other.PostJson(Api + "DeleteSavedFilter", new GuidDto { Guid = shared.Data.FilterId }).Read<BooleanDto>();
        var deleted = await owner.PostJson(Api + "DeleteSavedFilter", new GuidDto { Guid = mine.Data.FilterId }).Read<BooleanDto>();
        // The refusal arrives as IsSuccess false inside the response data.
        Assert.False(refused.Data.IsSuccess);
        Assert.True(deleted.Data.IsSuccess);
        ownerList = await owner.GetAsync($"{Api}GetSavedFilter/{control}/false").Read<List<SavedFilterDto>>();
        Assert.Equal(["shared"], ownerList.Data.Select(x => x.FilterName));
    }

    [Fact]
    public async Task ARequestWithoutTokenIsAnsweredUnauthorizedWithAnErrorBody()
    {
        var response = await factory.CreateClient().GetAsync($"{Api}GetSavedFilter/{ApiFactory.CommonControlId}/false");
        // Read takes a task of a response, so the response that was already awaited is wrapped
        // again in order to reuse Read.
        var body = await Task.FromResult(response).Read<ApiErrorDto>();
        Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
        Assert.False(string.IsNullOrEmpty(body.ErrorMessage));
    }

    [Fact]
    public async Task AnInvalidBodyIsAnsweredWithTheResourceMessage()
    {
        var response = await factory.ClientFor(Guid.NewGuid()).PostJson(Api + "NewSavedFilter", new NewSavedFilterDto { ControlId = ApiFactory.CommonControlId });
        var body = await Task.FromResult(response).Read<ApiErrorDto>();
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        // The expected text is the resource string itself, not its key.
        Assert.Equal(Dashboard.Dto.Localization.DashboardResource.SavedFilterNameRequired, body.ErrorMessage);
    }
}
