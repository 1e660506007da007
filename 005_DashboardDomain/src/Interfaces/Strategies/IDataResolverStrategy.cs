/*
 * Factory that picks an IDataResolver by a runtime System.Type.
 */
using Dashboard.Domain.Interfaces.Resolvers;

namespace Dashboard.Domain.Interfaces.Strategies
{
    public interface IDataResolverStrategy
    {
        public IDataResolver Create(Type type);
    }
}
