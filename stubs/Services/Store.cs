// Stand-in for the in-app billing store: unavailable here unless a test makes it available.
public class Store
{
    bool available;

    public bool storeIsAvailable() => available;

    // Test-only.
    public void setAvailable(bool value) => available = value;
}
