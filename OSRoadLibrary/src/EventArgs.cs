/*
 * Event arguments that carry one or two typed values. The values are set only in the constructors,
 * so handlers can read them but not change them.
 */
namespace Dalrinex.NorreRio.OSRoadLibrary {

    using System;

    public class EventArgs<T> : EventArgs {

        public EventArgs(T value) {
            this.Value = value;
        }

        public T Value { get; private set; }

    }

    public class EventArgs<T, T2> : EventArgs<T> {

        public EventArgs(T value, T2 value2)
            : base(value) {
            this.Value2 = value2;
        }

        public T2 Value2 { get; private set; }
    }

}
