/*
 * Fits a least-squares polynomial to a list of points and returns the fitted curve. Approximate
 * first rescales each point's X in place, then builds the normal equations and solves them by
 * Gaussian elimination with partial pivoting and back substitution. Finally it evaluates the
 * polynomial with F at every point. The constructor keeps the caller's list itself, so the
 * caller's points come back with rescaled X values.
 */
using System;
using System.Collections;

namespace Common.Approximation
{
    public class ApproximationTrend
    {
        /// <summary>
        /// Points to fit. The constructor replaces this list with the caller's list without copying
        /// it.
        /// </summary>
        ArrayList statisticsData = new ArrayList();
        ArrayList approximatedPoints = new ArrayList();

        double borderMin; double borderMax;


        public ApproximationTrend(ArrayList approximationPoints)
        {
            this.statisticsData = approximationPoints;
        }



        public ArrayList Approximate(int polinomial)
        {
            double sum = 0;

            // матрица коэффициентов и столбик свободных членов
            double[,] t_array = new double[polinomial + 1, polinomial + 1];
            double[] f_array = new double[polinomial + 1];



            

            // Scaling uses the first and last points' X: for X from 0 to 10, 0 maps to 0.1/10.1 ≈
            // 0.0099 and 10 maps to 1. The 0.1 offset keeps the divisor non-zero when the two X
            // values are equal. An empty list throws at this index.
            borderMin = ((ApproximationPoint)statisticsData[0]).X;
            borderMax = ((ApproximationPoint)statisticsData[statisticsData.Count - 1]).X;
            foreach (ApproximationPoint p in statisticsData)
            {
                p.X = (0.1 + p.X - borderMin) / (0.1 + borderMax - borderMin);
            }


            // формирование матрицы коэффициентов
            for (int i = 0; i < polinomial + 1; ++i)
            {
                for (int j = 0; j < polinomial + 1; ++j)
                {
                    sum = 0;
                    for (int k = 0; k < statisticsData.Count; ++k)
                    {
                        sum += Math.Pow(((ApproximationPoint)statisticsData[k]).X, i + j);
                    }
                    // Entry i,j is the sum of x^(i+j) over all points, which is the
                    // normal-equation matrix for the given degree.
                    t_array[i, j] = sum;
                }
            }
            // формирование столбика свободных членов
            for (int i = 0; i < polinomial + 1; i++)
            {
                sum = 0;
                for (int j = 0; j < statisticsData.Count; j++)
                {
                    sum += ((ApproximationPoint)statisticsData[j]).Y * Math.Pow(((ApproximationPoint)statisticsData[j]).X, i);
                }
                // f_array[i] is the sum of y·x^i. After solving, the same array holds the
                // coefficients a0..an.
                f_array[i] = sum;
            }

            // Сведение матрицы к треугольному виду
            double temp1, temp2;
            int index;
            for (int k = 0; k <= polinomial - 1; k++)
            {
                // Partial pivoting: take the row from k downward with the largest absolute value
                // in column k to limit rounding error.
                temp1 = Math.Abs(t_array[k, k]);
                index = k;
                for (int i = k; i < polinomial + 1; i++)
                {
                    if (Math.Abs(t_array[i, k]) > temp1)
                    {
                        temp1 = Math.Abs(t_array[i, k]);
                        index = i;
                    }
                }
                if (k != index)
                {
                    temp1 = f_array[index];
                    f_array[index] = f_array[k];
                    f_array[k] = temp1;
                    for (int i = k; i < polinomial + 1; i++)
                    {
                        temp1 = t_array[index, i];
                        t_array[index, i] = t_array[k, i];
                        t_array[k, i] = temp1;
                    }
                }
                for (int i = k + 1; i <= polinomial; i++)
                {
                    temp2 = t_array[i, k] / t_array[k, k];
                    f_array[i] = f_array[i] - (temp2) * f_array[k];
                    for (int j = k; j <= polinomial; j++)
                    {
                        t_array[i, j] = t_array[i, j] - (temp2) * t_array[k, j];
                    }
                }
            }
            // With degree 0 the elimination loop is skipped, and this line yields the mean of the
            // Y values.
            f_array[polinomial] = f_array[polinomial] / t_array[polinomial, polinomial];
            // Обратный ход - решение уравнения относительно полинома
            for (int i = 1; i < polinomial + 1; i++)
            {
                sum = 0;
                for (int j = 0; j <= i - 1; j++)
                {
                    sum += t_array[polinomial - i, polinomial - j] * f_array[polinomial - j];
                }
                // Back substitution runs from the bottom row upward and turns each right-hand
                // value into its coefficient.
                f_array[polinomial - i] = (f_array[polinomial - i] - sum) / t_array[polinomial - i, polinomial - i];
            }

            foreach (ApproximationPoint p in statisticsData)
            {
                // Each result point carries the source Date as X and the fitted value at the
                // rescaled X as Y.
                approximatedPoints.Add(new ApproximationPoint(p.Date, F(f_array, polinomial, p.X)));
            }

            return approximatedPoints;

        }

        /// <summary>
        /// Horner evaluation of ar[0] + ar[1]x + … + ar[n]x^n.
        /// </summary>
        double F(double[] ar, int n, double x)
        {
            // Example: n = 2, ar = [1, 2, 3], x = 2 gives f = 3·2 = 6, then (6 + 2)·2 = 16, plus 1
            // = 17.
            if (n == 0) return ar[0];
            double f = ar[n] * x;
            for (int i = 1; i < n; ++i)
            {
                f = (f + ar[n - i]) * x;
            }
            f += ar[0];
            return f;
        }
    }
}
