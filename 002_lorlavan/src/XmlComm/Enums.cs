namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Requests of the server protocol (sent by name in CMessage.Action) and the results of CheckOut.
    /// </summary>
    public static class Enums {
        public enum ACTION_TYPE {
            ACT_CONNECT,
            ACT_CHECK_VERSION,
            ACT_UPDATE,
            ACT_GET_MESSAGES,
            ACT_GET_COURSES,
            ACT_GET_COURSES_DATA,
            ACT_REQUEST_RECORDS,
            ACT_CLIENT_INFO
        }

        public enum ERROR_CODE {
            ERR_OK,
            ERR_CONNECTION,
            ERR_SERVER
        }
    }
}
