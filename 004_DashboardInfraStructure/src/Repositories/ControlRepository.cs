/*
 * Reads dashboard controls, their components and filters through the EF context, and changes data
 * in one place only, when a control is deactivated. GetById looks for a dashboard first and copies
 * its fields into a new Control, and falls back to the Controls set only when no dashboard has
 * that id. Dynamic streams are never loaded by Include: each lookup that returns a stream-bound
 * entity fetches the stream from the injected stream repository by its id and attaches it
 * afterwards.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Dashboards;
using Dashboard.Domain.Models.Filters;
using Dashboard.Domain.Models.Widgets;
using Dashboard.Infrastructure;
using Dashboard.InfraStructure.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Dashboard.InfraStructure.Repositories
{
    public class ControlRepository 
        : IControlRepository
    {

        private readonly IDynamicStreamRepository _dynamicStreamRepository;
        EfDashboardDbContext _context { get; set; }

        public ControlRepository(DbContext context , IDynamicStreamRepository dynamicStreamRepository )
        {
            _dynamicStreamRepository = dynamicStreamRepository;
            // The cast throws InvalidCastException when the injected context is not an
            // EfDashboardDbContext.
            this._context = (EfDashboardDbContext)context;
        }
        public async Task<Control> GetById(Guid id , bool loadComponents = false)
        {
            // FindAsync checks entities the context already tracks before querying by primary key.
            // A dashboard with the same id wins, and the Control built from it never carries
            // components, even when loadComponents is true.
            var dash = await _context.Dashboards.FindAsync(id);
            if (dash != null)
            {
                var result = new Control()
                {
                    Id = dash.Id,
                    Name = dash.Name,
                    NameAr = dash.NameAr,
                    Code = dash.Code,
                    IsActive = dash.IsActive,
                    ControlType = dash.ControlType,
                    Configuration = dash.Configuration,
                    TempConfiguration = dash.TempConfiguration,
                    CreatedBy = dash.CreatedBy,
                    CreateDate = dash.CreateDate,
                    UpdatedBy = dash.UpdatedBy,
                    UpdatedAt = dash.UpdatedAt
                };
                return result;
            }
            else
            {
                // This query is not tracked and returns null when no control matches. AsSplitQuery
                // only matters once DirectComponents is included.
                var result =  _context.Controls.AsNoTracking()
                    .Where(x => x.Id == id)
                    .AsSplitQuery();
                if (loadComponents)
                    result = result.Include(x => x.DirectComponents);
                return await result.FirstOrDefaultAsync();
            }

        }

        public async Task<Domain.Models.Components.Component> GetComponentById(Guid componentId , Guid controlId)
        {

            var component= await _context.Components.AsNoTracking()
                .Where(x => x.Id == componentId && x.ControlId == controlId)
                .Include(x=>x.DrillDownControlFilters)
                .Include(x=>x.Control)
                .Include(x=>x.DataSource)
                .FirstOrDefaultAsync();
            // The type test also catches a null result, so a missing component returns null here
            // before any stream lookup.
            if (component is not AnalysisComponent) return component;
            if(!((AnalysisComponent)component).DynamicStreamId.HasValue)return component;
            ((AnalysisComponent)component).DynamicStream = await _dynamicStreamRepository.GetById(((AnalysisComponent)component).DynamicStreamId.Value);
            return component;
        }

        public async Task<Filter> GetFilterById(Guid filterId)
        {
            // Unlike the component lookups, this query is tracked, so the filter and the stream
            // attached to it stay tracked by this context.
            var filter=  await _context.Filters
               .Where(x => x.Id == filterId)
               .FirstOrDefaultAsync();
            if (filter != null && filter.DynamicStreamId.HasValue) filter.DynamicStream = await _dynamicStreamRepository.GetById(filter.DynamicStreamId.Value);
            return filter;
        }

        public async Task<bool> SetControlAsInActive(Guid controlId)
        {
            // Returns false when no control has this id, and nothing is saved.
            var control = await _context.Controls.FindAsync(controlId);
            if (control == null)
            {
                return false;
            }
            control.IsActive = false;
            // Update marks every column of the control as modified, so SaveChangesAsync writes the
            // whole row, not only IsActive.
            _context.Controls.Update(control);
            await _context.SaveChangesAsync();
            return true;
        }

        public async Task<List<Control>> All()
        {
            // IgnoreAutoIncludes drops any navigations the model would load on its own, so
            // DirectComponents is the only related data returned.
            return await _context
                .Controls
                .AsNoTracking()
                .IgnoreAutoIncludes()
                .Include(x => x.DirectComponents)
                .ToListAsync();
        }

        public async Task<List<Control>> GetControls()
        {
            // Same query as All without components, giving bare control rows.
            return await _context
                .Controls
                .AsNoTracking()
                .IgnoreAutoIncludes()
                .ToListAsync();
        }

        public async Task<AnalysisComponent> GetAnalysisComponentById(Guid componentId, Guid controlId)
        {
            var component = await _context.AnalysisComponents.AsNoTracking()
                .Where(x => x.Id == componentId && x.ControlId == controlId)
                .Include(x => x.FirstXAxis)
                .Include(x => x.YAxis)
                .Include(x => x.SecondXAxis)
                .Include(x=>x.DrillDownControlFilters)
                .FirstOrDefaultAsync();
            if(component != null && component.DynamicStreamId.HasValue)
                component.DynamicStream = await _dynamicStreamRepository.GetById(component.DynamicStreamId.Value);
            return component;
        }

        public async Task<WidgetComponent> GetWidgetComponentById(Guid componentId , Guid controlId)
        {

            var component= await _context.WidgetComponents.AsNoTracking()
                .Where(x => x.Id == componentId && x.ControlId == controlId).FirstOrDefaultAsync();
            // Besides a null id, an all-zero Guid is also treated as having no stream here; the
            // other lookups check only HasValue.
            if (component != null && component.DynamicStreamId != null && component.DynamicStreamId != Guid.Empty)
                component.DynamicStream = await _dynamicStreamRepository.GetById(component.DynamicStreamId.Value);
            return component;
        }
        public  async Task<List<AnalysisComponent>> GetAnalysisComponentsByStreamId(Guid requestStreamId)
        {
           // Soft-deleted components are left out. The stream itself is not attached to the
           // results, since every match already shares the requested stream id.
           return await _context.AnalysisComponents.AsNoTracking()
                .Where(x => x.DynamicStreamId == requestStreamId && x.IsDeleted == false)
                .Include(x => x.FirstXAxis)
                .Include(x => x.YAxis)
                .Include(x => x.SecondXAxis)
                .Include(x => x.DrillDownControlFilters)
                .ToListAsync();
        }
    }
}
