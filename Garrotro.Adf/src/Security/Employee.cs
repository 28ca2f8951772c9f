/*
 * Immutable employee record that can only be built through the static Reconstitute factories,
 * because the constructor is private. ToString prints all three values as label: value pairs.
 */
namespace Garrotro.Adf.Security
{
	public class Employee
    {
        public string Name { get; }
        public string CompanyName { get; }
        public int? Id { get; }

        private Employee(int? id, string name,  string companyName)
        {
            Id = id;
            Name = name;
            CompanyName = companyName;
        }

        public static Employee Reconstitute(string name)
        {
            // The name-only form sets Id to 0 rather than null and leaves CompanyName null.
            return new Employee(0, name, null);
        }

        public static Employee Reconstitute(int? employeeId, string employeeName, string employeeCompanyName)
        {
            return new Employee(employeeId, employeeName, employeeCompanyName);
        }
        public override string ToString()
        {
            return string.Format("{0}: {1}, {2}: {3}, {4}: {5}", "Id", Id, "Name", Name, "CompanyName", CompanyName);
        }

    }
}
