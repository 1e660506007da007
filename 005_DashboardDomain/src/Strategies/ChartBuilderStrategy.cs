/*
 * Picks the chart builder factory for a chart type from the injected factories. That factory then
 * supplies either a query builder or a configuration builder.
 */
using Dashboard.Domain.Interfaces.Factories;
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dashboard.Domain.Strategies;

public class ChartBuilderStrategy : IChartBuilderStrategy
{
    private readonly IEnumerable<IChartBuilderFactory> _chartBuilderFactories;

    public ChartBuilderStrategy(IEnumerable<IChartBuilderFactory> chartBuilderFactories)
    {
        _chartBuilderFactories = chartBuilderFactories;
    }

    public IChartQueryBuilder CreateQueryBuilder(ChartTypeEnum type)
    {
        // The first factory whose AppliesTo accepts the type wins, so registration order decides
        // when several match. If none matches, an InvalidOperationException names the type.
        var factory = _chartBuilderFactories.FirstOrDefault(factory => factory.AppliesTo(type));
        if (factory == null)
        {
            throw new InvalidOperationException($"{type} not registered");
        }
        return factory.CreateQueryBuilder();
    }

    public IChartConfigurationBuilder CreateConfigurationBuilder(ChartTypeEnum type)
    {
        // Uses the same lookup as CreateQueryBuilder, so one factory supplies both builders for a
        // given type.
        var factory = _chartBuilderFactories.FirstOrDefault(factory => factory.AppliesTo(type));
        if (factory == null)
        {
            throw new InvalidOperationException($"{type} not registered");
        }
        return factory.CreateConfigurationBuilder();
    }
}
