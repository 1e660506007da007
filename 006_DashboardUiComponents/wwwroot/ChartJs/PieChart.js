import { draw } from './chart.js';

// data: [{ name, y, color }], one slice a row; mode: the name of the switch option shown.
export function createLinechart(config, data, id, uid, pid, name, mode, colors, x1, x2, y, title, subtitle) {
    const series = [{ name: mode ?? name, data: JSON.parse(data).map(p => ({ name: p.name, y: p.y, color: p.color })) }];
    draw(config, id, uid, pid, colors, title, subtitle, { series }, (p, e) => [p.index, p.series.name ?? '', +e.pageX || 0, +e.pageY || 0]);
}
