/*
 * Lets a render tree open ValidationMessage<TValue> and InputSelect<TValue> without writing
 * TValue, since C# infers it from the expression or value argument at each call. Every public
 * numbered method forwards its arguments unchanged to one of two private builders. Those builders
 * open the component, add the parameters under the given sequence numbers, and close it.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace __Blazor.Dashboard.UiComponents.Components.Controls.UserDashboardConfiguration
{
    /// <summary>
    /// The generic-inference helpers UserDashboardConfiguration's render tree calls, in the form
    /// the Razor compiler gives them: each opens one ValidationMessage or InputSelect with the
    /// parameters passed.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// seq numbers the component frame and __seq0 its For parameter. Blazor diffs render trees
        /// by these numbers, so each call site must pass the same values on every render.
        /// </summary>
        private static void CreateValidationMessage<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, Expression<Func<TValue>> __arg0)
        {
            __builder.OpenComponent<ValidationMessage<TValue>>(seq);
            // For takes an expression, not a value, so the message can locate its field in the
            // enclosing EditContext.
            __builder.AddComponentParameter(__seq0, "For", __arg0);
            __builder.CloseComponent();
        }

        private static void CreateInputSelect<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3, int __seq4, RenderFragment __arg4)
        {
            __builder.OpenComponent<InputSelect<TValue>>(seq);
            __builder.AddComponentParameter(__seq0, "class", __arg0);
            // Value, ValueChanged and ValueExpression together make the two-way binding.
            // InputSelect throws when ValueExpression is missing or no EditContext cascades to it.
            __builder.AddComponentParameter(__seq1, "Value", __arg1);
            __builder.AddComponentParameter(__seq2, "ValueChanged", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueExpression", __arg3);
            // ChildContent is rendered inside the select element, where the options belong.
            __builder.AddComponentParameter(__seq4, "ChildContent", __arg4);
            __builder.CloseComponent();
        }

        /// <summary>
        /// These add nothing of their own, so changing the private builder changes every numbered
        /// caller at once.
        /// </summary>
        public static void CreateValidationMessage_0<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, Expression<Func<TValue>> __arg0) => CreateValidationMessage(__builder, seq, __seq0, __arg0);
        public static void CreateValidationMessage_1<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, Expression<Func<TValue>> __arg0) => CreateValidationMessage(__builder, seq, __seq0, __arg0);
        public static void CreateValidationMessage_3<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, Expression<Func<TValue>> __arg0) => CreateValidationMessage(__builder, seq, __seq0, __arg0);
        public static void CreateValidationMessage_5<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, Expression<Func<TValue>> __arg0) => CreateValidationMessage(__builder, seq, __seq0, __arg0);
        public static void CreateValidationMessage_7<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, Expression<Func<TValue>> __arg0) => CreateValidationMessage(__builder, seq, __seq0, __arg0);

        /// <summary>
        /// All three share one builder, so they differ only in the TValue inferred at their call
        /// sites.
        /// </summary>
        public static void CreateInputSelect_2<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3, int __seq4, RenderFragment __arg4) => CreateInputSelect(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4);
        public static void CreateInputSelect_4<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3, int __seq4, RenderFragment __arg4) => CreateInputSelect(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4);
        public static void CreateInputSelect_6<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3, int __seq4, RenderFragment __arg4) => CreateInputSelect(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4);
    }
}
