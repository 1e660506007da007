import { draw } from './chart.js';

// data: { categories, series: [{ name, type, color, data }] }: columns on the left axis, lines on
// the right one. Its component takes no PointClickEvent.
export function createLinechart(config, data, id, uid, pid, name, colors, x1, x2, y, title, subtitle) {
    const d = JSON.parse(data);
    draw(config, id, uid, pid, colors, title, subtitle, {
        xAxis: [{ categories: d.categories, title: { text: x1 } }], yAxis: [{ title: { text: y } }, { title: { text: y } }],
        series: d.series.map(s => ({ name: s.name, color: s.color, type: s.type ?? 'column', yAxis: (s.type ?? 'column') === 'column' ? 1 : 0, data: s.data.map(Number) }))
    });
}
