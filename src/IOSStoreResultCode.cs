/*
 * Holds the store result code that marks a successful status.
 */
using UnityEngine;

public class IOSStoreResultCode {

    public const int STATUS_OK = 0;
}
