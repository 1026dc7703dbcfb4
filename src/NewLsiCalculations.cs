/*
 * Scores one set of 19 feature values with small two-layer networks whose weights come from
 * NewLsiWeights. employMLP maps each feature's hospital range onto -1..1 and can first run a
 * pre-classifier network. If that output is above 0.5, it uses the D weights after a second
 * rescaling; otherwise it uses the C weights. Missing values, marked -999, skip scaling and become
 * 0 before a network runs. calculateOutput computes one logistic node, and each network is ten
 * hidden nodes feeding one output node.
 */
using System;

namespace TorvoTro
{
    /// <summary>
    /// class for calculating lucid score events
    /// </summary>
    public class NewLsiCalculations
    {
        private const long classId = 25;
        /// <summary>
        /// Marker for a missing feature in the input array.
        /// </summary>
        private const int BAD_VALUE = -999;

        #region MLP constants
        public const int numFeatures = 19;
        public const int numHiddenNodes = 10;

        /// <summary>
        /// When false, the pre-classifier is skipped, preMlpOut stays 0, and the branch using
        /// weightsForGCS or weightsForNoGCS is taken.
        /// </summary>
        public bool PRE_CLASSIFICATION = true;

        /// <summary>
        /// Both start as the same C table, so the noGCS choice matters only if a caller replaces
        /// one of them.
        /// </summary>
        public double[][] weightsForNoGCS = NewLsiWeights.mlpC_Weights;
        public double[][] weightsForGCS = NewLsiWeights.mlpC_Weights;
        /// <summary>
        /// Row 0 is the output node: a bias plus one weight per hidden node. Rows 1–10 are hidden
        /// nodes: a bias plus one weight per feature.
        /// </summary>
        public double[][] weights;

        private double[] meanFeatures = NewLsiWeights.hospitalMeans;

        public double[] minFeatures = NewLsiWeights.hospitalMins;
        public double[] maxFeatures = NewLsiWeights.hospitalMaxs;

        /// <summary>
        /// Writes the final network output to toReturn; values must hold at least 19 entries.
        /// </summary>
        public void employMLP(double[] values, int valueCount, ref double toReturn, ref double absConfRange)
        {
            int mlpCount = 0, preMlpCount = 0, inputCount = 0;

            double[] mlpInputs = new double[numFeatures];
            double[] preMlpInputs = new double[numFeatures];
            double[] hiddenOut = new double[numHiddenNodes];

            double preMlpOut = 0D, mlpOut = 0D;
            double inputValue = 0D;
            int nanCount = 0;
            bool noGCS = false;

            double hjToCompare;

            /// Employ MLP for regular, non-pre density.  Currently MLP for noGCS and hasGCS are the same.
            if (true)
            {
                inputCount++;

                // BPH good
                inputValue = values[0];

                if (inputValue == BAD_VALUE)
                {
                    // Only the first feature decides noGCS, which later chooses between the two C
                    // tables.
                    noGCS = true;
                    nanCount++;
                }
                else
                {
                    noGCS = false;
                    // Maps the hospital range onto -1..1. With min 0 and max 10, a value of 7.5
                    // becomes (7.5 − 5) / 5 = 0.5.
                    inputValue -= 1 * (maxFeatures[0] + minFeatures[0]) / 2;
                    inputValue /= 1 * (maxFeatures[0] - minFeatures[0]) / 2;
                }
                mlpInputs[0] = inputValue;

                for (int loop = 1; loop < numFeatures; loop++)
                {
                    inputValue = values[loop];
                    if (inputValue == BAD_VALUE)
                    {
                        nanCount++;
                    }
                    else
                    {
                        inputValue -= 1 * (maxFeatures[loop] + minFeatures[loop]) / 2;
                        inputValue /= 1 * (maxFeatures[loop] - minFeatures[loop]) / 2;
                    }
                    mlpInputs[loop] = inputValue;
                }
            }

            // choose inputs and select weights.
            if (PRE_CLASSIFICATION)
            {
                for (int loop = 0; loop < numFeatures; loop++)
                {
                    preMlpInputs[loop] = mlpInputs[loop];
                    // Missing inputs kept -999 through scaling, so they are found here and fed to
                    // the pre-network as 0.
                    if (preMlpInputs[loop] == BAD_VALUE)
                    {
                        preMlpInputs[loop] = 0D;
                    }
                }

                // preMLP injury classification calculation, no output filter for 1PC classification.
                weights = NewLsiWeights.preMLP2_Weights;
                for (int hidJ = 1; hidJ <= numHiddenNodes; hidJ++)
                {
                    // Hidden node j uses weights row j, leaving row 0 for the output node.
                    hiddenOut[hidJ - 1] = calculateOutput(numFeatures, preMlpInputs, weights[hidJ]);
                }
                preMlpOut = calculateOutput(numHiddenNodes, hiddenOut, weights[0]);
            }

            // Select classification by pre-classifier output.

            if (preMlpOut > 0.5)
            {
                // density > 50% or insufficient data: run diffuse injury positive algorithm.
                preMlpCount = preMlpCount + 1;
                // Ranges used by this branch. The loop below undoes the hospital scaling of each
                // present feature and rescales it onto these ranges.
                double[] mins = new double[]{3,   0,    57,   0,   0,     0.3093, 0, 0,    3,   0, 0, 0, 0, 0, 0, 56, 10, 7,  31},
                         maxs = new double[]{15,  225,  145,  225, 125,   1.5714, 162,  1, 15, 233, 160, 201, 116, 2.2031, 160,  100, 36,  37, 37};
                for (int loop = 0; loop < numFeatures; loop++)
                {
                    hjToCompare = mlpInputs[loop];
                    if (hjToCompare != BAD_VALUE)
                    {
                        // Reverses the first scaling: multiply by the half-range and add the
                        // midpoint to recover the raw value.
                        hjToCompare *= 1 * (maxFeatures[loop] - minFeatures[loop]) / 2;
                        hjToCompare += 1 * (maxFeatures[loop] + minFeatures[loop]) / 2;
                        hjToCompare -= 1 * (maxs[loop] + mins[loop]) / 2;
                        hjToCompare /= 1 * (maxs[loop] - mins[loop]) / 2;
                        mlpInputs[loop] = hjToCompare;
                    }
                }

                weights = NewLsiWeights.mlpD_Weights;
            }
            else
            {
                // density <= 50% , run inner line shift positive algorithm
                mlpCount = mlpCount + 1;
                if (!noGCS)
                {
                    weights = weightsForGCS;
                }
                else
                {
                    weights = weightsForNoGCS;
                }
            }

            // Residual filter of output = mlpInputs
            for (int loop = 0; loop < numFeatures; loop++)
            {
                // Any remaining -999 becomes 0, the middle of the scaled range, before the final
                // network runs.
                if (mlpInputs[loop] == BAD_VALUE)
                {
                    mlpInputs[loop] = 0D;
                }
            }

            // calculate LSI
            for (int loop = 1; loop <= numHiddenNodes; loop++)
            {
                // each hidden node... w_jk is the weights, X_k is the inputs.
                hiddenOut[loop - 1] = calculateOutput(numFeatures, mlpInputs, weights[loop]);
            }

            // Create output value.
            mlpOut = calculateOutput(numHiddenNodes, hiddenOut, weights[0]);
            toReturn = mlpOut;
        }

        /// <summary>
        /// Computes one network node: weights[0] is the bias, and weights[k] multiplies
        /// inputs[k−1]. The sum is divided by 22.5 and passed through the logistic function, so 0
        /// gives 0.5 and 22.5 gives about 0.73. Sums below -45 give 0 and sums above 45 give 1.
        /// </summary>
        private static double calculateOutput(int numInputs, double[] inputs, double[] weights)
        {
            double output = weights[0];

            for (int loop = 1; loop <= numInputs; loop++)
            {
                output += weights[loop] * inputs[loop - 1];
            }

            if (output < -45)
            {
                output = 0;
            }
            else if (output > 45)
            {
                output = +1;
            }
            else
            {
                output /= 22.5;
                output = 1 / (1 + Math.Exp(-1 * output));
            }

            return output;
        }
        #endregion


    }
}
