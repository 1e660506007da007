// Shared by the chart modules: draws into container-{uid}{pid} with the page's Highcharts global
// (highcharts, highcharts-more, sankey, heatmap, exporting), merging the series a module built from
// the component's rows over the chart configuration the API answered, and calls the component back
// through the .NET reference DotNetHelper.setDotNetHelper registered under uid.
export function draw(config, id, uid, pid, colors, title, subtitle, options, click) {
    const el = document.getElementById(`container-${uid}${pid ?? ''}`), ref = window.DotNetHelper?.refs[uid];
    if (!el) return;
    config ??= {};
    const o = Highcharts.merge(config, {
        title: { text: title ?? '' }, subtitle: { text: subtitle ?? '' }, credits: { enabled: false }, accessibility: { enabled: false },
        exporting: { buttons: { contextButton: { menuItems: [{ text: 'View Chart Data', onclick: () => ref?.invokeMethodAsync('ViewChartTable', id) }] } } },
        plotOptions: { series: { cursor: click && 'pointer', point: { events: { click(e) { click && ref?.invokeMethodAsync('PointClickEvent', ...click(this, e)); } } } } }
    }, colors?.length ? { colors } : {}, options);
    // Arrays replace each other in a merge: keep the configuration's own series and axes settings.
    for (const k of ['series', 'xAxis', 'yAxis'])
        if (Array.isArray(config[k]) && Array.isArray(options[k])) o[k] = options[k].map((v, i) => Highcharts.merge(config[k][i], v));
    Highcharts.charts.find(c => c?.renderTo === el)?.destroy();
    Highcharts.chart(el, o);
}

// PointClickEvent(index, seriesName, categoryName, x, y) as most chart components take it.
export const pointArgs = (p, e) => [p.index, p.series.name ?? '', String(p.category ?? p.name ?? p.from ?? ''), +e.pageX || 0, +e.pageY || 0];
