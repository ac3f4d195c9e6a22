//****
// A base class for providing Null checks to classes which extend it.
//
public class NullCheckable
{
    //**
    // A custom implicit operator for checking to see if something is Null.
    //
    // o - the object to be checked.
    //
    // Returns true if the object isn't null, else false.
    public static implicit operator bool(NullCheckable o)
    {
        // Lets "if (obj)" test for a non-null reference; ReferenceEquals ignores any overloaded
        // equality.
        return !ReferenceEquals(o, null);
    }
}
