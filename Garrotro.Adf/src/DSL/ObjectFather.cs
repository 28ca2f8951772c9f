/*
 * Builds a dictionary of named command parameters through chained calls: ObjectFather hands out a
 * fresh builder, each WithParameter adds one entry, and Please or the implicit conversion returns
 * the builder's own dictionary.
 */
namespace Garrotro.Adf.DSL {
    using System;
    using System.Collections.Generic;

    public class CommandParametersDictionaryBuilder {
        private readonly Dictionary<string, object> dictionary;

        public CommandParametersDictionaryBuilder() {
            this.dictionary = new Dictionary<string, object>();
        }

        public CommandParametersDictionaryBuilder WithParameter(string parameter, object value) {
            string parameterName = parameter;
            // Names without a leading @ get one, so "id" and "@id" become the same key and the
            // second Add throws.
            if (!parameterName.StartsWith("@")){
                parameterName = string.Format("@{0}", parameterName);
            }
            object parameterValue = value ?? DBNull.Value;
            dictionary.Add(parameterName, parameterValue);
            return this;
        }


        public static implicit operator Dictionary<string, object>(CommandParametersDictionaryBuilder builder) {
            return builder.dictionary;
        }

        public Dictionary<string, object> Please() {
            return this;
        }
    }

    public class ObjectFather {
        public CommandParametersDictionaryBuilder CommandParametersDictionary() {
            return new CommandParametersDictionaryBuilder();
        }
    }
}
