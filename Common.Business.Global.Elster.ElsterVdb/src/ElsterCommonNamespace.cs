// The namespace Common.Business.Global.Elster.Common is imported by IRechteDataProvider.cs,
// ElsterBrmProviderTest.cs and BieneToHtml.cs; its types (PersonDataViewModel) come from
// RConnect.Definitions, so it is declared here without members.
namespace Common.Business.Global.Elster.Common
{
}
