import { draw, pointArgs } from './chart.js';

// data: { categories: [{ id, color }], series: [{ from, to, y }] }: nodes and weighted flows.
export function createLinechart(config, data, id, uid, pid, name, colors, x1, x2, y, title, subtitle) {
    const d = JSON.parse(data);
    draw(config, id, uid, pid, colors, title, subtitle, {
        series: [{ type: 'sankey', nodes: d.categories.map(n => ({ id: n.id, color: n.color })), data: d.series.map(s => ({ from: s.from, to: s.to, weight: s.y })) }]
    }, pointArgs);
}
