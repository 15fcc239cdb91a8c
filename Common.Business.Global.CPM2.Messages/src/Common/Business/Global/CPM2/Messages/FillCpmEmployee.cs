using RConnect.Definitions;
using System.Linq;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    /// <summary>
    /// Bildet einen Mitarbeiter (auch ASP-Mandanten-Benutzer) auf einen CPM-Employee ab.
    /// </summary>
    public static class FillCpmEmployee
    {
        /// <summary>
        /// Beim Full-Sync werden ausgeschiedene Mitarbeiter nicht übertragen (null); einzeln
        /// gesendet gehen sie als inaktiv hinaus. Der Benutzername kommt vom zugeordneten Benutzer.
        /// </summary>
        public static Employee GetCpmEmployee(IMitarbeiter mitarbeiter, bool fullSync, IBOLibrary library)
        {
            if (mitarbeiter == null)
            {
                return null;
            }
            if (fullSync && mitarbeiter.Ausgeschieden)
            {
                return null;
            }

            Employee employee = new Employee
            {
                Id = new Uuid { Value = mitarbeiter.GUID.ToString() },
                ShortName = mitarbeiter.Kurzbezeichnung ?? "",
                FirstName = mitarbeiter.Vorname ?? "",
                LastName = string.IsNullOrEmpty(mitarbeiter.Nachname) ? (mitarbeiter.Kurzbezeichnung ?? "") : mitarbeiter.Nachname,
                Email = mitarbeiter.Email ?? "",
                EmployeeType = mitarbeiter.IsAspMandantUser ? EmployeeType.AspClientEmployee : (mitarbeiter.IsExtern ? EmployeeType.External : EmployeeType.Regular),
                Active = !mitarbeiter.Ausgeschieden
            };

            IUser user = library?.GetUsers()?.FirstOrDefault(u => u.GetMitarbeiter()?.GUID == mitarbeiter.GUID);
            if (user != null)
            {
                employee.UserName = user.Name ?? "";
            }
            return employee;
        }
    }
}
