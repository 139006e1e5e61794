/// <summary>
/// Llama kinds; both llama controllers set NORMAL in Start.
/// </summary>
public enum LlamaType
{
    NORMAL = 0
};
