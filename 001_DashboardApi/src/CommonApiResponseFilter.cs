/*
 * Wraps successful object results as each action's result is about to execute. Results that are
 * not ObjectResult, null values, error wrappers and statuses of 300 or more pass through
 * unchanged.
 */
using System.Net;
using Dashboard.Dto.ApiResponse;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Dashboard.Api;

/// <summary>
/// Wraps every successful controller result in CommonApiResponse&lt;T&gt;, the shape the UI reads.
/// </summary>
public class CommonApiResponseFilter : IResultFilter
{
    public void OnResultExecuting(ResultExecutingContext context)
    {
        if (context.Result is not ObjectResult { Value: not null } result || result.Value is CommonApiResponse<ApiErrorDto>
            || (result.StatusCode ?? 200) >= 300)
            return;
        var type = typeof(CommonApiResponse<>).MakeGenericType(result.Value.GetType());
        // A missing status counts as 200. The body always says OK, while the response keeps the
        // result's own 2xx status, such as 201.
        result.Value = type.GetMethod("Create")!.Invoke(null, [HttpStatusCode.OK, result.Value, null]);
        result.DeclaredType = type;
    }

    public void OnResultExecuted(ResultExecutedContext context) { }
}
