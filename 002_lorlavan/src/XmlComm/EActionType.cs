/*
 * Lists the kinds of action requests. Values follow declared order, so login is 0 and unknown, the
 * last of 25, is 24.
 */
namespace lorlavan.src.XmlComm
{
	public enum EActionType
	{
		login,
		courses,
		exercise,
		getExercise,
		getStrings,
		getResults,
		sendResult,
		getDatabase,
		getNominationData,
		setNominationData,
		getStudentConfig,
		setStudentConfig,
		getType13UserContent,
		getClientInfo,
		saveWrongWords,
		getWrongWords,
		R6Exercises,
		ChangePassword,
		getMessages,
		getLesson,
		terminate,
		getRecords,
		getStudentInfo,
		GetResponse,
		unknown
	}
}
