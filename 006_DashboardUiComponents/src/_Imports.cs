/*
 * Declares _Imports with an Execute method that does nothing.
 */
namespace Dashboard.UiComponents
{
#pragma warning disable CA1050 // Declare types in namespaces
public class _Imports
#pragma warning restore CA1050 // Declare types in namespaces
{
    protected void Execute()
	{
    }
}
}
