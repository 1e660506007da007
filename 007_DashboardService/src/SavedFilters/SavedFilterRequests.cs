/*
 * Reads, adds and deletes the saved filter sets of a control. A user sees their own sets and other
 * users' public ones, while a delete reaches only a set the user owns.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.SavedFilters;
using MediatR;

namespace Dashboard.Service.SavedFilters.Queries.GetSavedTableFilter
{
    public record GetSavedFilterQuery(Guid UserId, Guid ControlId, bool IsAdvancedFilter) : IRequest<List<SavedFilterDto>>;

    public class GetSavedFilterQueryHandler(IRepository<SavedFilter> repository) : IRequestHandler<GetSavedFilterQuery, List<SavedFilterDto>>
    {
        public async Task<List<SavedFilterDto>> Handle(GetSavedFilterQuery request, CancellationToken cancellationToken)
        {
            // Other users' private filters are excluded, and advanced and simple filters are
            // listed separately by IsAdvancedFilter.
            var filters = await repository.FindByAsNoTracking(x => x.ControlId == request.ControlId
                && x.IsAdvancedFilter == request.IsAdvancedFilter && (x.UserId == request.UserId || !x.IsPrivate));
            return filters.Select(x => new SavedFilterDto { FilterId = x.Id, UserId = x.UserId, FilterName = x.FilterName, FilterRules = x.FilterRules }).ToList();
        }
    }
}

namespace Dashboard.Service.SavedFilters.Commands.AddSavedFilter
{
    public record AddSavedFilterCommand(Guid UserId, NewSavedFilterDto Model) : IRequest<SavedFilterDto>;

    public class AddSavedFilterCommandHandler(IRepository<SavedFilter> repository) : IRequestHandler<AddSavedFilterCommand, SavedFilterDto>
    {
        public async Task<SavedFilterDto> Handle(AddSavedFilterCommand request, CancellationToken cancellationToken)
        {
            // The owner comes from the request's UserId, not from the model.
            var filter = new SavedFilter
            {
                Id = Guid.NewGuid(), UserId = request.UserId, ControlId = request.Model.ControlId, FilterName = request.Model.FilterName,
                FilterRules = request.Model.FilterRules, IsPrivate = request.Model.IsPrivate, IsAdvancedFilter = request.Model.IsAdvancedFilter
            };
            await repository.Insert(filter);
            // The reply carries the generated FilterId along with the stored name and rules.
            return new SavedFilterDto { FilterId = filter.Id, UserId = filter.UserId, FilterName = filter.FilterName, FilterRules = filter.FilterRules };
        }
    }
}

namespace Dashboard.Service.SavedFilters.Commands.DeleteSavedFilter
{
    public record DeleteSavedFilterCommand(Guid UserId, Guid FilterId) : IRequest<BooleanDto>;

    public class DeleteSavedFilterCommandHandler(IRepository<SavedFilter> repository) : IRequestHandler<DeleteSavedFilterCommand, BooleanDto>
    {
        public async Task<BooleanDto> Handle(DeleteSavedFilterCommand request, CancellationToken cancellationToken)
        {
            // The match is on both id and owner, so another user's filter and an unknown id both
            // give IsSuccess false with nothing deleted.
            var filter = await repository.FirstOrDefaultAsNoTracking(x => x.Id == request.FilterId && x.UserId == request.UserId);
            if (filter is null)
                return new BooleanDto { IsSuccess = false };
            // The lookup above is untracked, so the delete goes by id.
            await repository.Delete(filter.Id);
            return new BooleanDto { IsSuccess = true };
        }
    }
}
