import { draw, pointArgs } from './chart.js';

// data: { categories, series: [{ name, color, data: [{ name, value }] }] }: one bubble group a series.
export function createLinechart(config, data, id, uid, pid, name, colors, x1, x2, y, title, subtitle) {
    const series = JSON.parse(data).series.map(s => ({ type: 'packedbubble', name: s.name, color: s.color, data: s.data.map(p => ({ name: p.name, value: p.value })) }));
    draw(config, id, uid, pid, colors, title, subtitle, { series }, pointArgs);
}
