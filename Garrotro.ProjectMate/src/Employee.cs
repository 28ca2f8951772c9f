/*
 * Declares an internal Employee type and a private nested type, each with only an empty
 * constructor and no state.
 */
namespace Garrotro.ProjectMate
{
    using System.Data.SqlTypes;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Garrotro;
    using Garrotro.Adf;

    internal class Employee {

        public Employee() {
        }

        private class EmailDataTable {

            public EmailDataTable() {
            }
        }
    }
}
