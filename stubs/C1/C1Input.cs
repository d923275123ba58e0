// Stand-in for ComponentOne C1.Win.C1Input (not served here). View/PrijavaPdForm.cs imports the
// namespace but uses none of its types, so it holds nothing public.
namespace C1.Win.C1Input
{
    internal static class Prazno
    {
    }
}
