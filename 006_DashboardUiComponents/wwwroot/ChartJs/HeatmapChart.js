import { draw, pointArgs } from './chart.js';

// data: { series: [{ name, data: [{ code, value }] }] }: one cell a code, coloured by its value.
export function createLinechart(config, data, id, uid, pid, name, colors, x1, x2, y, title, subtitle) {
    const s = JSON.parse(data).series?.[0] ?? { data: [] };
    draw(config, id, uid, pid, colors, title, subtitle, {
        chart: { type: 'heatmap' }, colorAxis: { min: 0 },
        xAxis: { categories: s.data.map(p => p.code), title: { text: x1 } },
        yAxis: { categories: [y ?? s.name], title: null },
        series: [{ name: s.name, data: s.data.map((p, i) => [i, 0, p.value]), dataLabels: { enabled: true } }]
    }, pointArgs);
}
