namespace Norvovik.Domain
{
    public  interface IState {
        ObjectState ObjectState { get; set; }
    }

    /// <summary>
    /// Represent the entity state.
    /// </summary>
    public  enum ObjectState
    {
        Unchanged = 0,
        Added = 1,
        Modified = 2,
        Deleted = 4
    }
}
