/*
 * Creates, duplicates, updates, soft-deletes and reads analysis components, the charts built on a
 * dynamic stream, as MediatR commands and queries. Each lookup by id skips components marked
 * IsDeleted and treats them as absent. A missing component raises a ValidationException whose
 * message is the resource key name, such as "AnalysisRequired". Enums cross between the domain and
 * the DTOs through int casts, so both sides must keep the same numeric values. Update and the
 * details query map to and from the same DTO: a null second axis travels as Guid.Empty.
 */
using Dashboard.Domain;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.AnalysisComponent;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.Controls;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using Dashboard.Dto.Localization;
using Dashboard.Service.Controls;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Options;

namespace Dashboard.Service.StreamAnalysisComponent
{
    internal static class AnalysisMapping
    {
        /// <summary>
        /// Name holds the English name. A ChartType stored as 2 comes out as the DTO member whose
        /// value is 2.
        /// </summary>
        public static AnalysisComponentDto ToDto(this AnalysisComponent c) => new() { Id = c.Id, NameEn = c.Name, NameAr = c.NameAr, ChartType = (ChartTypeEnumDto)(int)c.ChartType };
    }
}

namespace Dashboard.Service.StreamAnalysisComponent.Commands.CreateAnalysisComponent
{
    public record CreateAnalysisComponentCommand(Guid DynamicStreamId, string NameAr, string NameEn, ChartTypeEnumDto ChartType) : IRequest<AnalysisComponentDto>;

    public class CreateAnalysisComponentCommandHandler(IDynamicStreamRepository streams, IRepository<AnalysisComponent> repository, IOptions<DashboardSettings> settings)
        : IRequestHandler<CreateAnalysisComponentCommand, AnalysisComponentDto>
    {
        public async Task<AnalysisComponentDto> Handle(CreateAnalysisComponentCommand request, CancellationToken cancellationToken)
        {
            // The stream must come with its DataSource loaded, because the new component copies
            // DataSourceEnum from it. A missing stream raises a ValidationException with the
            // "TableNotFound" key.
            var stream = await streams.GetById(request.DynamicStreamId) ?? throw new ValidationException(nameof(DashboardResource.TableNotFound));
            // Every new component starts as an active, query-dependent chart on the stream's data
            // source. It is attached to the single control id set in
            // DashboardSettings.DashboardCommonControl. Axes, filters and limits stay at their
            // defaults until an update sets them.
            var component = new AnalysisComponent
            {
                Id = Guid.NewGuid(), Name = request.NameEn, NameAr = request.NameAr, ChartType = (ChartTypeEnum)(int)request.ChartType, DynamicStreamId = stream.Id,
                DataSourceId = stream.DataSourceId, DataSourceEnum = stream.DataSource.DataSourceEnum, ComponentType = ComponentTypeEnum.Chart, IsActive = true,
                IsQueryDependent = true, ControlId = settings.Value.DashboardCommonControl
            };
            await repository.Insert(component);
            return component.ToDto();
        }
    }
}

namespace Dashboard.Service.StreamAnalysisComponent.Commands.DuplicateAnalysisComponent
{
    public record DuplicateAnalysisComponentQuery(string NameEn, string NameAr, Guid ComponentId) : IRequest<AnalysisComponentDto>;

    public class DuplicateAnalysisComponentQueryHandler(IRepository<AnalysisComponent> repository) : IRequestHandler<DuplicateAnalysisComponentQuery, AnalysisComponentDto>
    {
        public async Task<AnalysisComponentDto> Handle(DuplicateAnalysisComponentQuery request, CancellationToken cancellationToken)
        {
            // An untracked copy keeps every setting; it is inserted under new ids, without its loaded data source.
            var component = await repository.FirstOrDefaultAsNoTracking(x => x.Id == request.ComponentId && !x.IsDeleted)
                ?? throw new ValidationException(nameof(DashboardResource.AnalysisRequired));
            // The new id is set first, because each drill-down control filter below copies it into
            // ComponentId. Setting them in the other order would point the copies at the source
            // component.
            component.Id = Guid.NewGuid();
            component.Name = request.NameEn;
            component.NameAr = request.NameAr;
            component.DataSource = null;
            // Either list may be null. Each drill-down control filter and each of its nested
            // filters gets a fresh id, so no copy keeps a source row's id.
            component.DrillDownControlFilters?.ForEach(d =>
            {
                d.Id = Guid.NewGuid();
                d.ComponentId = component.Id;
                d.DrillDownFilters?.ForEach(f => f.Id = Guid.NewGuid());
            });
            await repository.Insert(component);
            return component.ToDto();
        }
    }
}

namespace Dashboard.Service.StreamAnalysisComponent.Commands.UpdateAnalysisComponent
{
    public record UpdateAnalysisComponentCommand(AnalysisComponentDetailsDto AnalysisComponent) : IRequest<AnalysisComponentDto>;

    public class UpdateAnalysisComponentCommandHandler(IRepository<AnalysisComponent> repository) : IRequestHandler<UpdateAnalysisComponentCommand, AnalysisComponentDto>
    {
        public async Task<AnalysisComponentDto> Handle(UpdateAnalysisComponentCommand request, CancellationToken cancellationToken)
        {
            var dto = request.AnalysisComponent;
            // The component is read untracked, then every editable field is overwritten and the
            // whole entity is written back with Update.
            var c = await repository.FirstOrDefaultAsNoTracking(x => x.Id == dto.Id && !x.IsDeleted) ?? throw new ValidationException(nameof(DashboardResource.AnalysisRequired));
            // The loaded data source is dropped, so only the component itself is handed to Update.
            c.DataSource = null;
            c.Name = dto.NameEn;
            c.NameAr = dto.NameAr;
            c.ChartType = (ChartTypeEnum)(int)dto.ChartType;
            c.YAxisId = dto.YAxisId;
            c.FirstXAxisId = dto.FirstXAxisId;
            // Guid.Empty from the client means there is no second axis and is stored as null. The
            // details query turns null back into Guid.Empty.
            c.SecondXAxisId = dto.SecondXAxisId == Guid.Empty ? null : dto.SecondXAxisId;
            c.MeasureCalculation = (MeasureCalculationEnum)(int)dto.MeasureCalculation;
            c.DateGrouping = (DateGroupingEnum)(int)dto.DateGrouping;
            c.Where = dto.Where;
            c.FilterCondition = dto.FilterCondition;
            c.FilterConditionJson = dto.FilterConditionJson;
            c.Title = dto.Title;
            c.SubTitle = dto.Subtitle;
            c.Colors = dto.Colors;
            // The DTO's LimitResultOperation becomes LimitResultModeEnum and LimitResultMode
            // becomes TopOptionModeEnum. The details query casts them back the same way, so a
            // value survives a read and a save.
            c.LimitResultOperation = (LimitResultModeEnum)(int)dto.LimitResultOperation;
            c.LimitResultMode = (TopOptionModeEnum)(int)dto.LimitResultMode;
            c.LimitRowCount = dto.LimitRowCount;
            // The filter list is replaced as a whole, keeping the ids the client sent; a null list
            // in the DTO leaves the component with none.
            c.StreamFilters = dto.StreamFilters?.Select(x => new StreamControlFilters { Id = x.Id, Values = x.Values, SelectKeyValue = x.SelectKeyValue, Type = (FilterTypeEnum)(int)x.Type }).ToList();
            // Fields the DTO does not carry, such as the stream, the data source id, the control
            // id, the drill-down filters and IsActive, keep their stored values because the loaded
            // entity is written back.
            await repository.Update(c);
            return c.ToDto();
        }
    }
}

namespace Dashboard.Service.StreamAnalysisComponent.Commands.DeleteAnalysisComponent
{
    public record DeleteAnalysisComponentCommand(Guid Id) : IRequest<BooleanDto>;

    public class DeleteAnalysisComponentCommandHandler(IRepository<AnalysisComponent> repository) : IRequestHandler<DeleteAnalysisComponentCommand, BooleanDto>
    {
        public async Task<BooleanDto> Handle(DeleteAnalysisComponentCommand request, CancellationToken cancellationToken)
        {
            var component = await repository.FindByKey(request.Id);
            // A missing component and an already deleted one both give IsSuccess false, so a
            // second delete of the same id reports failure instead of throwing.
            if (component is null || component.IsDeleted)
                return new BooleanDto { IsSuccess = false };
            // This is a soft delete: the row stays, flagged and stamped with local time, and the
            // other lookups here then skip it. The change is written through SaveChangesAsync
            // rather than Update.
            component.IsDeleted = true;
            component.DeletedDate = DateTime.Now;
            await repository.SaveChangesAsync();
            return new BooleanDto { IsSuccess = true };
        }
    }
}

namespace Dashboard.Service.StreamAnalysisComponent.Queries.GetStreamAnalysisComponents
{
    public record GetStreamAnalysisComponentsQuery(Guid StreamId) : IRequest<List<AnalysisComponentDto>>;

    public class GetStreamAnalysisComponentsQueryHandler(IControlRepository controls) : IRequestHandler<GetStreamAnalysisComponentsQuery, List<AnalysisComponentDto>>
    {
        public async Task<List<AnalysisComponentDto>> Handle(GetStreamAnalysisComponentsQuery request, CancellationToken cancellationToken) =>
            (await controls.GetAnalysisComponentsByStreamId(request.StreamId)).Select(x => x.ToDto()).ToList();
    }
}

namespace Dashboard.Service.StreamAnalysisComponent.Queries.GetAnalysisComponent
{
    public record GetAnalysisByComponentIdQuery(Guid Id) : IRequest<AnalysisComponentDetailsDto>;

    public class GetAnalysisByComponentIdQueryHandler(IRepository<AnalysisComponent> repository) : IRequestHandler<GetAnalysisByComponentIdQuery, AnalysisComponentDetailsDto>
    {
        public async Task<AnalysisComponentDetailsDto> Handle(GetAnalysisByComponentIdQuery request, CancellationToken cancellationToken)
        {
            var c = await repository.FirstOrDefaultAsNoTracking(x => x.Id == request.Id && !x.IsDeleted) ?? throw new ValidationException(nameof(DashboardResource.AnalysisRequired));
            return new AnalysisComponentDetailsDto
            {
                Id = c.Id, NameEn = c.Name, NameAr = c.NameAr, ChartType = (ChartTypeEnumDto)(int)c.ChartType, DynamicStreamId = c.DynamicStreamId ?? Guid.Empty,
                YAxisId = c.YAxisId, FirstXAxisId = c.FirstXAxisId, SecondXAxisId = c.SecondXAxisId ?? Guid.Empty,
                MeasureCalculation = (MeasureCalculationEnumDto)(int)c.MeasureCalculation, DateGrouping = (DateGroupingEnumDto)(int)c.DateGrouping,
                Where = c.Where, FilterCondition = c.FilterCondition, FilterConditionJson = c.FilterConditionJson, Title = c.Title, Subtitle = c.SubTitle, Colors = c.Colors ?? new(),
                LimitResultOperation = (LimitResultModeEnumDto)(int)c.LimitResultOperation, LimitResultMode = (TopOptionModeEnumDto)(int)c.LimitResultMode, LimitRowCount = c.LimitRowCount,
                StreamFilters = c.StreamFilters?.Select(x => new FilterValueDto { Id = x.Id, Values = x.Values, SelectKeyValue = x.SelectKeyValue, Type = (FilterTypeEnumDto)(int)x.Type }).ToList()
            };
        }
    }
}

namespace Dashboard.Service.StreamAnalysisComponent.Queries.GetAnalysisControlByComponentId
{
    public record GetAnalysisControlByComponentIdQuery(Guid Id) : IRequest<ControlWithComponentsDto>;

    public class GetAnalysisControlByComponentIdQueryHandler(IRepository<AnalysisComponent> repository, IControlRepository controls)
        : IRequestHandler<GetAnalysisControlByComponentIdQuery, ControlWithComponentsDto>
    {
        public async Task<ControlWithComponentsDto> Handle(GetAnalysisControlByComponentIdQuery request, CancellationToken cancellationToken)
        {
            // This first read only confirms that the component exists and is not deleted, and it
            // supplies its ControlId.
            var owner = await repository.FirstOrDefaultAsNoTracking(x => x.Id == request.Id && !x.IsDeleted) ?? throw new ValidationException(nameof(DashboardResource.AnalysisRequired));
            // The component is loaded again through the control repository under its control. It
            // is then mapped together with that control, as a one-element list.
            var component = await controls.GetAnalysisComponentById(owner.Id, owner.ControlId);
            return await ControlMapping.ToControlWithComponentsDto(await controls.GetById(owner.ControlId), [component]);
        }
    }
}
