using FluentValidation;
using MediatR;

namespace Dashboard.Api.Pipeline;

/// <summary>
/// Represents a sealed class that implements the IPipelineBehavior interface for validation in the pipeline.
/// </summary>
public sealed class ValidationBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : class,IRequest<TResponse>

{
    private readonly IEnumerable<IValidator<TRequest>> _validators;

    public ValidationBehavior(IEnumerable<IValidator<TRequest>> validators) => _validators = validators;
    /// <summary>
    /// Handles the validation of a request and invokes the next delegate in the pipeline if the validation passes.
    /// </summary>
    /// <param name="request">The request to be validated.</param>
    /// <param name="next">The next delegate in the pipeline.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The response from the invoked delegate.</returns>
    public async Task<TResponse> Handle(
        TRequest request,
        RequestHandlerDelegate<TResponse> next,
        CancellationToken cancellationToken)
    {
        // With no validators registered the request goes straight to the handler.
        if (!_validators.Any())
        {
            return await next();
        }

        var context = new ValidationContext<TRequest>(request);

        // Validators run with synchronous Validate, so async rules throw here. Messages are
        // grouped per property and repeats within a property dropped: two validators both
        // reporting "Name is required" on Name yield it once.
        var errorsDictionary = _validators
            .Select(x => x.Validate(context))
            .SelectMany(x => x.Errors)
            .Where(x => x != null)
            .GroupBy(
                x => x.PropertyName,
                x => x.ErrorMessage,
                (propertyName, errorMessages) => new
                {
                    Key = propertyName,
                    Values = errorMessages.Distinct().ToArray()
                })
            .ToDictionary(x => x.Key, x => x.Values);

        if (errorsDictionary.Any())
        {
            // Property names are dropped; all messages are joined with single spaces into one
            // exception, thrown before the handler runs.
            throw new ValidationException(string.Join(" ", errorsDictionary.Values.SelectMany(x => x)));
        }

        return await next();
    }
}
