import { draw, pointArgs } from './chart.js';

// data: { categories, series: [{ y, color, drilldown: { categories, data } }] }: the inner ring
// holds one point a category, the outer ring that category's slices in shades of its colour.
export function createLinechart(config, data, id, uid, pid, name, colors, x1, x2, y, title, subtitle) {
    const d = JSON.parse(data), c = colors?.length ? colors : Highcharts.getOptions().colors;
    const color = (s, i) => s.color ?? c[i % c.length];
    draw(config, id, uid, pid, colors, title, subtitle, {
        series: [
            { data: d.series.map((s, i) => ({ name: d.categories[i], y: s.y, color: color(s, i) })) },
            { data: d.series.flatMap((s, i) => s.drilldown.data.map((v, j) => ({ name: s.drilldown.categories[j], y: v, color: Highcharts.color(color(s, i)).brighten(0.2 - j / s.drilldown.data.length / 5).get() }))) }
        ]
    }, pointArgs);
}
