/// <summary>
/// Three named cases, add, substract and divide, valued 0 to 2.
/// </summary>
public enum ADDTYPE
{
	add,
	substract,
	divide
}
