// Stand-in for the Exchange Web Services client library (Microsoft.Exchange.WebServices), which
// is not served here. Nothing of it is used; the namespace is declared so the usings in
// clsMessageHeader.cs and savingLogProgress.cs compile.
namespace Microsoft.Exchange.WebServices.Data
{
}
