/*
 * Holds the four double components of a quaternion as an immutable GraphQL input record that also
 * remembers, per component, whether it was assigned. Each init accessor stores the value and
 * raises a matching flag, and the explicitly implemented IsXSet to IsWSet members expose those
 * flags through IQuaternionInputInfo. Equals, GetHashCode and ToString read only the public
 * values, so two records that differ only in which fields were assigned still compare equal. The
 * protected copy constructor carries values and flags across together, so a `with` copy keeps the
 * original's set state.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.Json;
using Fenlevan.Edge.GraphQL.State;
using StrawberryShake.Internal;

namespace Fenlevan.Edge.GraphQL
{
    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record QuaternionInput
        : global::Fenlevan.Edge.GraphQL.State.IQuaternionInputInfo
        , global::System.IEquatable<QuaternionInput>
    {
        /// <summary>
        /// Each component is stored as a value plus a flag. The flag stays false until the init
        /// accessor runs, so an omitted component and an explicit 0 both read as 0 but differ in
        /// the flag.
        /// </summary>
        private double _value_x;
        private bool _set_x;
        private double _value_y;
        private bool _set_y;
        private double _value_z;
        private bool _set_z;
        private double _value_w;
        private bool _set_w;

        /// <summary>
        /// Returns this record's own type; Equals below compares GetType() directly rather than
        /// reading this property.
        /// </summary>
        protected virtual global::System.Type EqualityContract
            => typeof(global::Fenlevan.Edge.GraphQL.QuaternionInput);

        /// <inheritdoc />
        public virtual bool Equals(QuaternionInput? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Rejects derived types, so a subclass instance never equals a base instance even when
            // all four components match.
            if (other.GetType() != GetType())
            {
                return false;
            }

            // object.Equals boxes each double and defers to Double.Equals, so a NaN component
            // equals NaN here, where == would give false.
            return object.Equals(X, other.X)
                && object.Equals(Y, other.Y)
                && object.Equals(Z, other.Z)
                && object.Equals(W, other.W);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Starts from 5 and XORs in 397 times each component's hash. Equal records always hash
            // alike because the same four values feed Equals.
            var __hash = 5;
            __hash ^= 397 * X.GetHashCode();
            __hash ^= 397 * Y.GetHashCode();
            __hash ^= 397 * Z.GetHashCode();
            __hash ^= 397 * W.GetHashCode();
            return __hash;
        }

        /// <summary>
        /// Gets the X field.
        /// </summary>
        public double X
        {
            get => _value_x;

            init
            {
                // Any initializer assignment marks the field, even X = 0, so IsXSet tells an
                // explicit zero from an omitted one.
                _set_x = true;
                _value_x = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the X field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IQuaternionInputInfo.IsXSet
            => _set_x;

        /// <summary>
        /// Gets the Y field.
        /// </summary>
        public double Y
        {
            get => _value_y;

            init
            {
                _set_y = true;
                _value_y = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the Y field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IQuaternionInputInfo.IsYSet
            => _set_y;

        /// <summary>
        /// Gets the Z field.
        /// </summary>
        public double Z
        {
            get => _value_z;

            init
            {
                _set_z = true;
                _value_z = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the Z field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IQuaternionInputInfo.IsZSet
            => _set_z;

        /// <summary>
        /// Gets the W field.
        /// </summary>
        public double W
        {
            get => _value_w;

            init
            {
                _set_w = true;
                _value_w = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the W field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IQuaternionInputInfo.IsWSet
            => _set_w;

        /// <inheritdoc />
        public override string ToString()
        {
            // Produces text such as "QuaternionInput { X = 0, Y = 0, Z = 0.7071, W = 0.7071 }".
            // The space before the closing brace is added only when PrintMembers reports that it
            // wrote something, which it always does here.
            var builder = new System.Text.StringBuilder();
            builder.Append(nameof(QuaternionInput));
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <inheritdoc />
        protected virtual bool PrintMembers(StringBuilder builder)
        {
            // Throws InsufficientExecutionStackException instead of overflowing the stack when
            // printing recurses too deeply, for example through records that print nested records.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append(nameof(X));
            builder.Append(" = ");
            // Double.ToString uses the current culture, so 0.5 can print as 0,5.
            builder.Append(X.ToString());
            builder.Append(", ");
            builder.Append(nameof(Y));
            builder.Append(" = ");
            builder.Append(Y.ToString());
            builder.Append(", ");
            builder.Append(nameof(Z));
            builder.Append(" = ");
            builder.Append(Z.ToString());
            builder.Append(", ");
            builder.Append(nameof(W));
            builder.Append(" = ");
            builder.Append(W.ToString());
            return true;
        }

        /// <inheritdoc />
        protected QuaternionInput(global::Fenlevan.Edge.GraphQL.QuaternionInput original)
        {
            // This constructor backs `with` expressions. Values and set flags are copied together,
            // and then the expression's initializers run and raise the flags for the fields they
            // change.
            _value_x = original._value_x;
            _set_x = original._set_x;
            _value_y = original._value_y;
            _set_y = original._set_y;
            _value_z = original._value_z;
            _set_z = original._set_z;
            _value_w = original._value_w;
            _set_w = original._set_w;
        }

        /// <summary>
        /// Initializes a new instance of type <see cref="global::Fenlevan.Edge.GraphQL.QuaternionInput" />.
        /// </summary>
        public QuaternionInput()
        {
        }
    }
}
