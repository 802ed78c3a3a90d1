namespace SerialKommunikationAgv
{
    /// <summary>
    /// Has no members beyond an empty constructor.
    /// </summary>
    class VectorStuff
    {
        public VectorStuff()
        {

        }

    }
}
