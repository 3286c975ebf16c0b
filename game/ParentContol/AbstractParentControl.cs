using System;

namespace ParentContol
{
    /// <summary>
    /// Parental gate before the app sends the user out to a store: a sum asked through the native
    /// dialog, with one right answer among AnswersCount buttons.
    /// </summary>
    public abstract class AbstractParentControl
    {
        private const int AnswersCount = 3;

        /// <summary>
        /// onSuccess runs only when the right answer is pressed.
        /// </summary>
        public static void StartControl(Action onSuccess)
        {
            // Terms from 10 to 49 and wrong answers 10 apart, so every answer is positive.
            int a = UnityEngine.Random.Range(10, 50);
            int b = UnityEngine.Random.Range(10, 50);
            int right = UnityEngine.Random.Range(0, AnswersCount);

            var answers = new string[AnswersCount];
            for (int i = 0; i < AnswersCount; i++)
            {
                answers[i] = (a + b + (i - right) * 10).ToString();
            }

            NativeDialog.Show("Только для родителей", string.Format("Сколько будет {0} + {1}?", a, b), answers, pressed =>
            {
                if (pressed == right)
                    onSuccess();
            });
        }
    }
}
