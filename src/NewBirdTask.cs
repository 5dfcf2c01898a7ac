/// <summary>
/// Tip step reached when each new-player task (20001 to 20013) is over; Main_Info and TaskManager
/// write the value into UIManager.tips_step.
/// </summary>
public enum NewBirdTask
{
	task_1_over = 9,
	task_2_over = 14,
	task_3_over = 21,
	task_4_over = 31,
	task_5_over = 52,
	task_6_over = 58,
	task_7_over = 67,
	task_8_over = 75,
	task_9_over = 84,
	task_10_over = 91,
	task_11_over = 100,
	task_12_over = 109,
	task_13_over = 117
}
