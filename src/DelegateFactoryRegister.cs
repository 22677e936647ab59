using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using LuaInterface;

/// <summary>
/// DelegateFactory.Register: every delegate type a field of DelegateFactory declares gets a maker, so a
/// Lua function can be passed where such a delegate is expected; the delegate calls the Lua function
/// with its arguments and converts the first result to its return type.
/// </summary>
public partial class DelegateFactory
{
    static void Register()
    {
        foreach (FieldInfo field in typeof(DelegateFactory).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
        {
            Type type = field.FieldType;
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                Func<LuaFunction, Delegate> make = null;
                DelegateTraits.Register(type, func => (make ??= Maker(type))(func));
            }
        }
    }

    static Func<LuaFunction, Delegate> Maker(Type type)
    {
        MethodInfo invoke = type.GetMethod("Invoke");
        ParameterExpression func = Expression.Parameter(typeof(LuaFunction), "func");
        ParameterExpression[] args = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        Expression call = Expression.Call(func, typeof(LuaFunction).GetMethod("Call"),
            Expression.NewArrayInit(typeof(object), args.Select(a => Expression.Convert(a, typeof(object)))));
        if (invoke.ReturnType != typeof(void))
        {
            call = Expression.Convert(Expression.Call(typeof(DelegateFactory).GetMethod("Result", BindingFlags.Static | BindingFlags.NonPublic),
                call, Expression.Constant(invoke.ReturnType)), invoke.ReturnType);
        }
        LambdaExpression inner = Expression.Lambda(type, call, args);
        return Expression.Lambda<Func<LuaFunction, Delegate>>(inner, func).Compile();
    }

    static object Result(object[] results, Type type)
    {
        object r = results == null || results.Length == 0 ? null : results[0];
        if (r == null || type.IsInstanceOfType(r)) return r ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
        return r is IConvertible ? Convert.ChangeType(r, type) : null;
    }
}
