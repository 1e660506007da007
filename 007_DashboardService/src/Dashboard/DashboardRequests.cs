/*
 * Lists, creates and edits a user's dashboards. The two commands that change an existing dashboard
 * load it with its DashboardComponents and refuse anyone but the user in CreatedBy. Adding appends
 * a component at the end. Updating renames the dashboard and reorders, resizes or removes its
 * components, all stored by one SaveChangesAsync.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Models.Dashboards;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Dashboard;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.Localization;
using FluentValidation;
using MediatR;

namespace Dashboard.Service.Dashboard.Queries.GetUserDashboards
{
    public record GetUserDashboardsQuery(Guid UserId) : IRequest<List<DdlDto>>;

    public class GetUserDashboardsQueryHandler(IRepository<DashBoardEntity> repository) : IRequestHandler<GetUserDashboardsQuery, List<DdlDto>>
    {
        public async Task<List<DdlDto>> Handle(GetUserDashboardsQuery request, CancellationToken cancellationToken)
        {
            // Only active dashboards the user created are listed, as id and both names.
            var dashboards = await repository.FindByAsNoTracking(x => x.CreatedBy == request.UserId && x.IsActive);
            return dashboards.Select(x => new DdlDto { Id = x.Id, NameEn = x.Name, NameAr = x.NameAr }).ToList();
        }
    }
}

namespace Dashboard.Service.Dashboard.Commands.CreateDashboard
{
    public record CreateDashboardCommand(string NameEn, string NameAr, Guid ComponentId, Guid UserId, Guid ControlId) : IRequest<BooleanDto>;

    public class CreateDashboardCommandHandler(IRepository<DashBoardEntity> repository) : IRequestHandler<CreateDashboardCommand, BooleanDto>
    {
        public async Task<BooleanDto> Handle(CreateDashboardCommand request, CancellationToken cancellationToken)
        {
            // The dashboard is stored as a Dashboard-type control owned by the requesting user.
            var dashboard = new DashBoardEntity
            {
                Id = Guid.NewGuid(), Name = request.NameEn, NameAr = request.NameAr, IsActive = true, ControlType = ControlTypeEnum.Dashboard,
                CreatedBy = request.UserId, CreateDate = DateTime.Now
            };
            await repository.Insert(dashboard);
            // The new dashboard's id is returned as text in Message.
            return new BooleanDto { IsSuccess = true, Message = dashboard.Id.ToString() };
        }
    }
}

namespace Dashboard.Service.Dashboard.Commands.AddDashboardComponent
{
    public record AddDashboardComponentCommand(Guid DashboardId, Guid ComponentId, string SwitchConfiguration, Guid UserId, Guid ControlId) : IRequest<BooleanDto>;

    public class AddDashboardComponentCommandHandler(IRepository<DashBoardEntity> repository, IControlRepository controls)
        : IRequestHandler<AddDashboardComponentCommand, BooleanDto>
    {
        public async Task<BooleanDto> Handle(AddDashboardComponentCommand request, CancellationToken cancellationToken)
        {
            var dashboard = await repository.FindByKey(request.DashboardId, nameof(DashBoardEntity.DashboardComponents));
            // A missing dashboard makes CreatedBy null, which never equals a Guid, so it fails
            // with the same owner error.
            if (dashboard?.CreatedBy != request.UserId)
                throw new ValidationException("Only the dashboard's owner may change it");
            // The component must exist under the given control; a component id from another
            // control is refused.
            if (await controls.GetComponentById(request.ComponentId, request.ControlId) is null)
                throw new ValidationException(nameof(DashboardResource.AnalysisRequired));
            // Order is the count before adding, so on a dashboard with three components the new
            // one gets Order 3.
            dashboard.DashboardComponents.Add(new DashboardComponent
            {
                ComponentId = request.ComponentId, SwitchConfiguration = request.SwitchConfiguration, Order = dashboard.DashboardComponents.Count
            });
            await repository.SaveChangesAsync();
            return new BooleanDto { IsSuccess = true };
        }
    }
}

namespace Dashboard.Service.Dashboard.Commands.UpdateDashboard
{
    public record UpdateDashboardCommand(Guid Id, string NameEn, string NameAr, List<DashboardComponentConfigurationDto> ComponentConfiguration, Guid UserId)
        : IRequest<BooleanDto>;

    public class UpdateDashboardCommandHandler(IRepository<DashBoardEntity> repository) : IRequestHandler<UpdateDashboardCommand, BooleanDto>
    {
        public async Task<BooleanDto> Handle(UpdateDashboardCommand request, CancellationToken cancellationToken)
        {
            var dashboard = await repository.FindByKey(request.Id, nameof(DashBoardEntity.DashboardComponents));
            if (dashboard?.CreatedBy != request.UserId)
                throw new ValidationException("Only the dashboard's owner may change it");
            dashboard.Name = request.NameEn;
            dashboard.NameAr = request.NameAr;
            dashboard.UpdatedBy = request.UserId;
            dashboard.UpdatedAt = DateTime.Now;
            // A null list changes only the names and the update stamps.
            foreach (var configuration in request.ComponentConfiguration ?? new())
            {
                // Configuration Id is matched against ComponentId, and ids not on this dashboard
                // are skipped.
                var item = dashboard.DashboardComponents.FirstOrDefault(x => x.ComponentId == configuration.Id);
                if (item is null) continue;
                // Order -1 means removal, and width and margins are then ignored.
                if (configuration.Order == -1)
                {
                    dashboard.DashboardComponents.Remove(item);
                    continue;
                }
                // Read back by the UI with col(-\w+)?-(\d+), margin-before-(\d+) and margin-after-(\d+).
                item.Order = configuration.Order;
                // For example, Width 6, MarginBefore 1 and MarginAfter 0 give "col-lg-6 col-md-12
                // margin-before-1 margin-after-0".
                item.Width = $"col-lg-{configuration.Width} col-md-12 margin-before-{configuration.MarginBefore} margin-after-{configuration.MarginAfter}";
            }
            // Names, removals and the new orders and widths are all stored together by this one
            // save.
            await repository.SaveChangesAsync();
            return new BooleanDto { IsSuccess = true };
        }
    }
}
