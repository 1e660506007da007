import { draw, pointArgs } from './chart.js';

// data: { categories, series: [{ name, color, data }] }, one value a category; the
// configuration's chart type (line or column) decides how it is drawn.
export function createLinechart(config, data, id, uid, pid, name, colors, x1, x2, y, title, subtitle) {
    const d = JSON.parse(data);
    draw(config, id, uid, pid, colors, title, subtitle, {
        xAxis: { categories: d.categories, title: { text: x1 } }, yAxis: { title: { text: y } },
        series: d.series.map(s => ({ name: s.name, color: s.color, data: s.data.map(Number) }))
    }, pointArgs);
}
