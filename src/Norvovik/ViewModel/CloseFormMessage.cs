/*
 * Close-form messages: a non-generic base, and a generic subtype carrying the related view model.
 */
namespace Norvovik.ViewModel
{
    class CloseFormMessage
    {

    }
    class CloseFormMessage<T> : CloseFormMessage
    {
        public T ViewModel { get; set; }

        public CloseFormMessage(T viewModel)
        {
            this.ViewModel = viewModel;

        }
    }
}
