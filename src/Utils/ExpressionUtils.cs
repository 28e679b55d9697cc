/*
 * Reflection helpers that get member names, PropertyInfo, MethodInfo and ConstructorInfo out of
 * lambda expression trees, so callers can name members through lambdas instead of strings. The
 * methods differ in what they accept. GetPropertyName and GetPropertyPath see through a conversion
 * node such as boxing to object. GetPropertyInfo and the property get/set helpers need a bare
 * member access, and the method helpers need a direct call. Failures throw
 * NotImplementedException, ArgumentException or InvalidOperationException depending on the method,
 * while GetPropertyPath returns an empty string instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace AlmeVo.Utils
{
    public static class ExpressionUtils
    {
        /// <summary>
        /// For p =&gt; p.Count with an int Count, the compiler wraps the access as Convert(p.Count)
        /// to reach object; the operand is unwrapped and "Count" comes back. Any unary node is
        /// unwrapped, and fields pass as well. For p =&gt; p.A.B only "B" comes back.
        /// </summary>
        public static string GetPropertyName<TObject>(Expression<Func<TObject, object>> expression)
        {
            var me = expression.Body as MemberExpression;
            if (me == null)
            {
                var ue = expression.Body as UnaryExpression;
                if (ue != null)
                {
                    me = ue.Operand as MemberExpression;
                    if (me == null)
                    {
                        throw new NotImplementedException(@"Neočekávaný typ výrazu. Je očekáván výraz typu p => p.Property.");
                    }
                }
                else
                {
                    throw new NotImplementedException(@"Neočekávaný typ výrazu. Je očekáván výraz typu p => p.Property.");
                }
            }
            return me.Member.Name;
        }

        /// <summary>
        /// Accepts only a bare member access that is a property, declared on TSource or on one of
        /// its base classes; each failure throws ArgumentException with the lambda text.
        /// </summary>
        public static PropertyInfo GetPropertyInfo<TSource, TProperty>(TSource source, Expression<Func<TSource, TProperty>> propertyLambda)
        {
            var type = typeof(TSource);

            var member = propertyLambda.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException(
                    string.Format(
                        @"Expression '{0}' se odkazuje na metodu, ne na property.",
                        propertyLambda.ToString()));
            }

            var propInfo = member.Member as PropertyInfo;
            if (propInfo == null)
            {
                throw new ArgumentException(
                    string.Format(
                        @"Expression '{0}' se odkazuje na field, ne na property.",
                        propertyLambda.ToString()));
            }

            // IsSubclassOf covers only base classes, not interfaces, so TSource may inherit the
            // property but may not be an unrelated type.
            if (type != propInfo.ReflectedType && !type.IsSubclassOf(propInfo.ReflectedType))
            {
                throw new ArgumentException(
                    string.Format(
                        @"Expresion '{0}' se odkazuje na property která není z typu {1}.",
                        propertyLambda.ToString(),
                        type));
            }

            return propInfo;
        }

        /// <summary>
        /// For p =&gt; p.Address.City the walk pushes City, then Address, and stops at the
        /// parameter p. The stack returns the names in last-in order, so the join gives
        /// "Address.City". A conversion at any step is unwrapped as well.
        /// </summary>
        public static string GetPropertyPath<T>(Expression<Func<T, object>> exp)
        {
            MemberExpression me;
            if (!TryFindMemberExpression(exp.Body, out me))
            {
                // A body that is neither a member access nor a converted one, such as a method
                // call, gives an empty string.
                return string.Empty;
            }

            Stack<string> toReturn = new Stack<String>();
            do
            {
                toReturn.Push(me.Member.Name);
            } while (TryFindMemberExpression(me.Expression, out me));

            return string.Join(".", toReturn.ToArray());
        }

        /// <summary>
        /// Names are made lazily, so a malformed expression throws only when the sequence is
        /// enumerated, not when this is called.
        /// </summary>
        public static IEnumerable<string> GetPropertyNames<TObject>(params Expression<Func<TObject, object>>[] expressions)
        {
            foreach (var expression in expressions)
            {
                yield return GetPropertyName(expression);
            }
        }

        /// <summary>
        /// Uses the runtime type, so it includes inherited public instance properties and
        /// properties of a derived instance passed as object.
        /// </summary>
        public static IEnumerable<string> GetPropertyNames(object data)
        {
            var propInfos = data.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            return propInfos.Select(propInfo => propInfo.Name);
        }

        /// <summary>
        /// The body must be a direct call such as () =&gt; Foo() or x =&gt; x.Bar(1). Arguments are
        /// only part of the tree and are never evaluated.
        /// </summary>
        public static MethodInfo GetMethodInfo(Expression<Action> expression)
        {
            return GetMethodInfo((LambdaExpression)expression);
        }

        public static MethodInfo GetMethodInfo<T>(Expression<Action<T>> expression)
        {
            return GetMethodInfo((LambdaExpression)expression);
        }

        /// <summary>
        /// Only the name comes back, so overloads of one method give the same result.
        /// </summary>
        public static string GetMethodName(Expression<Action> expression)
        {
            return GetMethodInfo((LambdaExpression)expression).Name;
        }

        public static string GetMethodName<T>(Expression<Action<T>> expression)
        {
            return GetMethodInfo((LambdaExpression)expression).Name;
        }

        /// <summary>
        /// GetGetMethod without arguments finds only a public getter; a property with a private or
        /// no getter throws InvalidOperationException.
        /// </summary>
        public static MethodInfo GetPropertyGetMethodInfo<T, TProperty>(Expression<Func<T, TProperty>> expression)
        {
            var propInfo = GetPropertyInfo<T, TProperty>((LambdaExpression)expression);
            var mi = propInfo.GetGetMethod();
            if (mi == null) { throw new InvalidOperationException("Invalid expression form passed"); }
            return mi;
        }

        /// <summary>
        /// Same as the getter variant, but a property without a public setter throws
        /// InvalidOperationException.
        /// </summary>
        public static MethodInfo GetPropertySetMethodInfo<T, TProperty>(Expression<Func<T, TProperty>> expression)
        {
            var propInfo = GetPropertyInfo<T, TProperty>((LambdaExpression)expression);
            var mi = propInfo.GetSetMethod();
            if (mi == null) { throw new InvalidOperationException("Invalid expression form passed"); }
            return mi;
        }

        /// <summary>
        /// For () =&gt; new Foo(1, "a") this returns the Foo constructor overload that takes those
        /// argument types; any other body throws.
        /// </summary>
        public static ConstructorInfo GetConstructorInfo<T>(Expression<Func<T>> expression)
        {
            var newExpr = expression.Body as NewExpression;
            if (newExpr == null) { throw new InvalidOperationException("Invalid expression form passed"); }
            return newExpr.Constructor;
        }

        /// <summary>
        /// Removes at most one conversion layer; a member wrapped twice is not found.
        /// </summary>
        private static bool TryFindMemberExpression(Expression exp, out MemberExpression memberExp)
        {
            memberExp = exp as MemberExpression;
            if (memberExp != null)
            {
                return true;
            }

            // if the compiler created an automatic conversion,
            // it'll look something like...
            // obj => Convert(obj.Property) [e.g., int -> object]
            // OR:
            // obj => ConvertChecked(obj.Property) [e.g., int -> long]
            // ...which are the cases checked in IsConversion
            if (IsConversion(exp) && exp is UnaryExpression)
            {
                memberExp = ((UnaryExpression)exp).Operand as MemberExpression;
                if (memberExp != null)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsConversion(Expression exp)
        {
            return (
                exp.NodeType == ExpressionType.Convert ||
                exp.NodeType == ExpressionType.ConvertChecked
            );
        }

        /// <summary>
        /// The guard ensures the body is a call node, so the cast below cannot fail.
        /// </summary>
        private static MethodInfo GetMethodInfo(LambdaExpression lambda)
        {
            GuardProperExpressionForm(lambda.Body);

            var callExpression = (MethodCallExpression)lambda.Body;
            return callExpression.Method;
        }

        /// <summary>
        /// Unlike the public GetPropertyInfo, this checks no declaring type and does not unwrap a
        /// conversion.
        /// </summary>
        private static PropertyInfo GetPropertyInfo<T, TProperty>(LambdaExpression lambda)
        {
            var memberExpression = lambda.Body as MemberExpression;
            if (memberExpression == null) { throw new InvalidOperationException("Invalid expression form passed"); }
            var propInfo = memberExpression.Member as PropertyInfo;
            if (propInfo == null) { throw new InvalidOperationException("Invalid expression form passed"); }

            return propInfo;
        }

        private static void GuardProperExpressionForm(Expression expression)
        {
            if (expression.NodeType != ExpressionType.Call)
            {
                throw new InvalidOperationException("Invalid expression form passed");
            }
        }
    }
}
