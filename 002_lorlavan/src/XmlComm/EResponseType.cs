/*
 * Lists response types in declared order, so client is 0 and unknown, the last, is 20.
 */
namespace lorlavan.src.XmlComm
{
	public enum EResponseType
	{
		client,
		config,
		courses,
		student,
		exercise,
		data,
		error,
		results,
		WrongWords,
		Save,
		Strings,
		database,
		exercises,
		messages,
		records,
		studentInfo,
		FAULT,
		ACTION_SE,
		ACTION_SEND,
		DATA_PROFILE,
		unknown
	}
}
