/*
 * Carries a model to save; only the constructor or subclasses set Model.
 */
namespace Norvovik.ViewModel
{
    internal class SaveMessage<T> where T: class
    {
        public T Model { get; protected set; }
        public SaveMessage(T model)
        {
            this.Model = model;

        }

    }
}
