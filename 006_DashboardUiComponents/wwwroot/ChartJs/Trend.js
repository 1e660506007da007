import { draw } from './chart.js';

// rows: [[date, value]]: one line over time, in container-{uid}.
export function createLinechart(config, rows, id, uid) {
    draw(config, id, uid, '', null, null, null, { xAxis: { type: 'datetime' }, series: [{ data: rows.map(r => [Date.parse(r[0]), +r[1]]) }] });
}
