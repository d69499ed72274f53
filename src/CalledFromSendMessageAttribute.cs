using System;

// SendMessage から呼ばれるメソッドの印
[AttributeUsage (AttributeTargets.Method)]
public class CalledFromSendMessageAttribute : Attribute {
}
