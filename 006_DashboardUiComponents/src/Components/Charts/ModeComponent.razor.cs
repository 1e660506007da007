/*
 * Turns a dropdown selection into a mode number and reports it to the parent through the
 * CurrentMode callback.
 */
using Dashboard.Dto.Controls;
using Dashboard.UiComponents.Components.Dashboards;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System.Collections.Generic;

namespace Dashboard.UiComponents.Components.Charts
{
    public partial class ModeComponent
    {
        [Parameter] public EventCallback<int> CurrentMode { get; set; }
        [Parameter] public List<ControlConfigurationSwitchItemDto> Modes { get; set; }
        protected override void OnInitialized()
        {

        }

        async Task ModeChanged(ChangeEventArgs<ControlConfigurationSwitchItemDto, ControlConfigurationSwitchItemDto> args)
        {
            // The selected switch item's Value is the number sent on; the item itself is not
            // passed.
            int mode = args.Value.Value;

            await CurrentMode.InvokeAsync(mode);
        }

    }
}
